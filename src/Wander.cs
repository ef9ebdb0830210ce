using UnityEngine;
public class Wander : MonoBehaviour
{
    
    public float speed = 3f; // Speed of the enemy
    public float directionChangeInterval = 1f; // Time interval between direction changes

    private Vector2 targetDirection; // Current target direction
    private float cooldown; // Time remaining until the next direction change
    private Rigidbody2D rb; // Reference to the enemy's rigidbody
    private Vector3 originalScale;
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        // Normalized so the speed field alone sets how fast the enemy moves, whatever point in the
        // circle was picked.
        targetDirection = Random.insideUnitCircle.normalized;
        cooldown = directionChangeInterval;
        // Remembers the authored scale so flipping only mirrors its sign and keeps the original
        // size.
        originalScale = transform.localScale;
    }

    void Update()
    {
        RandomDirection();
       
        SetVelocity();
        changeFace();
    }

    void RandomDirection()
    {
        cooldown -= Time.deltaTime;

        // If the cooldown reaches zero, change direction
        if (cooldown <= 0)
        {
            targetDirection = Random.insideUnitCircle.normalized;
            cooldown = directionChangeInterval;
        }
    }

    void SetVelocity()
    {
        // Set the velocity of the rigidbody in the current target direction with the specified speed
        rb.velocity = targetDirection * speed;
    }
    void changeFace()
    {
        Vector3 localScale = transform.localScale;
        // At zero horizontal velocity neither branch runs, so the last facing is kept.
        if (rb.velocity.x < 0)
        {
            localScale.x = -originalScale.x;
        }
        if (rb.velocity.x > 0)
        {
            localScale.x = originalScale.x;
        }
        transform.localScale = localScale;
    }
}
