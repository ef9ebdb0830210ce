using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public GameObject successful;
    public GameObject failure;
    public GameObject smoke;
    public float moveSpeed = 5f;
    public float verticalMoveSpeed = 5f;
    public float rotationSpeed = 100f;
    public float downwardForce = 1f;
    public float forceIncreaseRate = 0.1f;
    public float randomRotationSpeed = 10f;
    public float landingRotationTolerance = 1f;
    public float constantRightForce = 1f;
    public float successfulDisplayTime = 2f;
    private Rigidbody2D rb;
    private float randomRotationAngle;
    private bool isOnGround = false;
    public AudioSource collisionSound;

     void Start()
    {
        // Get the Rigidbody2D component
        rb = GetComponent<Rigidbody2D>();

        
        // When this is null, FixedUpdate skips forces, but the collision handler still uses rb.
        if (rb == null)
        {
          
            Debug.LogError("Rigidbody2D component not found on this game object.");
        }


        // Generate a random rotation angle
        randomRotationAngle = Random.Range(-randomRotationSpeed, randomRotationSpeed);
    }

    void Update()
    {
        // Determine the horizontal movement direction
        Vector3 horizontalMove = new Vector3(Input.GetAxis("Horizontal"), 0f, 0f) * moveSpeed * Time.deltaTime;

        // Move the spaceship horizontally
        transform.Translate(horizontalMove, Space.World);

        // Vertical movement and rotation
        float vertical = Input.GetAxis("Vertical");
        // Vertical input moves the transform directly, bypassing the rigidbody forces applied in
        // FixedUpdate.
        Vector3 verticalMove = new Vector3(0f, vertical, 0f) * verticalMoveSpeed * Time.deltaTime;
        transform.Translate(verticalMove, Space.World);

        // Rotation
        if (Input.GetKey(KeyCode.A))
        {
            // A and D are also part of the default Horizontal axis, so they rotate and move
            // sideways together.
            transform.Rotate(Vector3.forward, rotationSpeed * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.D))
        {
            transform.Rotate(Vector3.forward, -rotationSpeed * Time.deltaTime);
        }

        // Apply random rotation
        transform.Rotate(Vector3.forward, randomRotationAngle * Time.deltaTime);
    }

    void FixedUpdate()
    {
        // Apply a downward force with increasing magnitude every frame
        if (rb != null && !isOnGround)
        {
            // Applied every physics step without ForceMode, so the force acts continuously while
            // airborne.
            rb.AddForce(Vector2.down * downwardForce);
            // Grows the downward force over time, e.g. 1 + 0.1 per second gives about 1.5 after 5
            // seconds of fall.
            downwardForce += forceIncreaseRate * Time.deltaTime;

            // Apply a constant force to the right
            rb.AddForce(Vector2.right * constantRightForce);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            // Setting this stops the FixedUpdate forces for the rest of the scene.
            isOnGround = true;
            // Stop the spaceship from moving when it lands
            rb.velocity = Vector2.zero;
            rb.angularVelocity = 0f; // Stop rotating

            rb.gravityScale = 0f;

            // Check if the spaceship is almost straight
            float rotation = transform.rotation.eulerAngles.z;

            // With tolerance 1, angles below 1 or above 359 count as level.
            if (Mathf.Abs(rotation) < landingRotationTolerance || Mathf.Abs(rotation - 360f) < landingRotationTolerance)
            {
                // Spaceship is almost straight, landing is successful
                Debug.Log("Successful landing");
                StartCoroutine(DisplaySuccessfulAndLoadLevel());
            }
            else if (rotation > 40f && rotation < 320f)
            {
                // Spaceship is upside down, landing is not successful
                collisionSound.Play();
                StartCoroutine(DisplayFailureAndLoadLevel());
            }
        }
        else if (collision.gameObject.CompareTag("Obstacle"))
        {
            collisionSound.Play();
        }
    }

    IEnumerator DisplaySuccessfulAndLoadLevel()
    {
        // Display the successful message
        successful.SetActive(true);

        // Wait for a few seconds
        yield return new WaitForSeconds(4f);

        // Hide the successful message
        successful.SetActive(false);

        // Load the next level
        SceneManager.LoadScene("Level2");
    }

    IEnumerator DisplayFailureAndLoadLevel()
    {
        // Display the failure message
        failure.SetActive(true);

        // Wait for a few seconds
        yield return new WaitForSeconds(3f);

        // Hide the failure message
        failure.SetActive(false);

        // Load the previous level
        SceneManager.LoadScene("Level1");
    }

    void RestartGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
