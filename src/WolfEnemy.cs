/*
 * Controls an enemy that turns smoothly toward the Player-tagged object in Update and acts in
 * FixedUpdate. Outside attack range it drives forward along its up axis; inside range it halts and
 * fires a bullet whenever the cooldown has passed. Every PlayerBullet trigger contact removes one
 * health, and reaching zero destroys it.
 */
using UnityEngine;

public class WolfEnemy : MonoBehaviour
{
    [SerializeField]
    private float speed = 3f;
    [SerializeField]
    private float rotateSpeed = 0.05f;
    [SerializeField]
    private float playerAttackRange = 3f;
    [SerializeField]
    private float bulletForce = 10f;
    [SerializeField]
    private float attackCooldown = 1f;
    private Transform target;
    private Rigidbody2D rb;
    [SerializeField]
    private GameObject bulletPrefab;
    [SerializeField]
    private Transform firePoint;
    [SerializeField]
    private float enemyhealth = 5f;
    private float lastAttackTime;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>(); 
        // The player is found once, so a Player-tagged object must exist at Start; a null result
        // would make .transform throw.
        target = GameObject.FindGameObjectWithTag("Player").transform; 
     
       

    }
    void Update()
    {
        RotateTowardsTarget();
    }
    void FixedUpdate()
    {
            
            // Distance is measured in 3D, so a z difference between the enemy and the player also
            // counts toward the range.
            if (Vector3.Distance(transform.position, target.position) > playerAttackRange)
            {
                // Move towards the player
                rb.velocity = transform.up * speed;
            }
            else
            {
                // Attack the player
                rb.velocity = Vector2.zero; // Stop moving

                // Because lastAttackTime starts at 0, the first shot waits until Time.time reaches
                // attackCooldown, which is one second by default.
                if (Time.time - lastAttackTime >= attackCooldown)
                {
                Attack();
                    lastAttackTime = Time.time;
                }
            }

          
        
       
        
    }

    private void RotateTowardsTarget()
    {

        Vector2 direction = target.position - transform.position; 
        // The 90-degree offset turns the Atan2 angle, measured from +x, into a rotation for the up
        // axis; for example, a target to the left gives 180 - 90 = 90 degrees.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90; 
        Quaternion q = Quaternion.Euler(new Vector3(0, 0, angle)); 
        // Each frame moves 5 percent of the remaining angle toward the goal, so the turn rate is
        // tied to frame rate.
        transform.localRotation = Quaternion.Slerp(transform.localRotation, q, rotateSpeed); 

    }

    private void Attack()
    {
        // The bullet's rotation is the fire point's rotation plus 90 degrees about z, while its
        // impulse follows firePoint.up.
        GameObject bullet = Instantiate(bulletPrefab, firePoint.position, Quaternion.Euler(firePoint.rotation.eulerAngles + Vector3.forward * 90));
        Rigidbody2D rb = bullet.GetComponent<Rigidbody2D>();
        rb.AddForce(firePoint.up * bulletForce, ForceMode2D.Impulse);
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        
        Debug.Log("Collision detected with: " + collision.tag);
        if (collision.tag == "PlayerBullet")
        {
           
            // With the default health of 5, five PlayerBullet contacts destroy this enemy.
            enemyhealth=enemyhealth-1;
            Debug.Log("Enemy health decreased to: " + enemyhealth);
            if (enemyhealth <= 0)
            {
                Destroy(gameObject);
                Debug.Log("Enemy destroyed");
                     
            
            }
       
       
                 
            Debug.Log("Collision with player bullet detected");
        }
       
    }
}
