/*
 * Moves a top-down player Rigidbody2D from axis input and turns it toward the mouse. Health is a
 * float: an EnemyBullet trigger costs one point, and a Medikit trigger adds two and destroys the
 * medikit. Every third point lost removes the panel's first child and stores its position, and
 * each medikit places a new child at that stored position. At zero health a failure panel shows
 * for two seconds before the scene reloads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMovement2 : MonoBehaviour
{
    [SerializeField]
    private Rigidbody2D player;
    [SerializeField]
    private float speed = 5f;
    [SerializeField]
    private float playerHealth = 10f;
    [SerializeField]
    private Camera cam;
    private Vector2 movement;
    public GameObject failure;
    private Vector2 mousePos;
    public Vector3 childdestroyedpos;
    [SerializeField]
    private GameObject medikit;
    [SerializeField]
    public GameObject newChildPrefab;
    public GameObject panel;

    // Update is called once per frame
    void Update()
    {
        movement.x = Input.GetAxis("Horizontal");
        movement.y = Input.GetAxis("Vertical");
        mousePos = cam.ScreenToWorldPoint(Input.mousePosition);
    }
    void FixedUpdate()
    {
        player.MovePosition(player.position + movement * speed * Time.fixedDeltaTime);
        Vector2 lookDir = mousePos - player.position;
        float angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg - 90f;
        player.rotation = angle;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {

        Debug.Log("Collision detected with: " + collision.tag);
        if (collision.tag == "EnemyBullet")
        {

            playerHealth = playerHealth - 1;

            // Starting from 10, hits remove a child at 9, 6, 3 and 0, since those are the
            // multiples of 3 reached.
            if (playerHealth%3 == 0)
            {
                DestroyChildOnHealthDecrease();
            }

           

            Debug.Log("Enemy health decreased to: " + playerHealth);
            if (playerHealth <= 0)
            {
                // Every hit that leaves health at or below zero starts another coroutine, and each
                // one reloads the scene after two seconds.
                StartCoroutine(DisplayFailureAndLoadLevel());
                Debug.Log("Enemy destroyed");


            }




            

            Debug.Log("Collision with player bullet detected");
        }
        if (collision.tag == "Medikit")
        {

            // Health gains here have no upper limit, so totals can exceed the starting 10.
            playerHealth =playerHealth+ 2f;
            Destroy(collision.gameObject);
            CreateChildOnHealthIncrease();

        }

    }

    void DestroyChildOnHealthDecrease()
    {
        if (panel != null && panel.transform.childCount > 0)
        {
            // Get the first child GameObject (destroy the first one)
            Transform firstChild = panel.transform.GetChild(0);
            // The position is kept for the next medikit's new child; until a child is removed, the
            // field holds whatever value it already had.
            childdestroyedpos = firstChild.position;
            // Destroy the first child GameObject
            Destroy(firstChild.gameObject);
        }
    }

    void CreateChildOnHealthIncrease()
    {
        if (newChildPrefab != null)
        {
            // Instantiate the new child prefab
            GameObject newChild = Instantiate(newChildPrefab, panel.transform);
            // Each medikit adds exactly one child at the last stored position, so several medikits
            // in a row stack children on the same spot.
            newChild.transform.position = childdestroyedpos;
        }
        else
        {
            // If no prefab is assigned, picking up a medikit reloads the whole scene.
            Restart();

        }
    }

    IEnumerator DisplayFailureAndLoadLevel()
    {

        failure.SetActive(true);
        yield return new WaitForSeconds(2f);
        failure.SetActive(false);
        Restart();
    }

    public void Restart()
    {
        // Restores normal time flow before reloading the active scene by name.
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
