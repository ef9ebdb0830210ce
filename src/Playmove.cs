/*
 * Player controller: Update reads the input axes and the mouse's world position, and FixedUpdate
 * moves the rigidbody and rotates it to face the cursor. A trigger contact with an enemy or an
 * enemy bullet costs one health. Each time health lands on a multiple of three, the panel's first
 * child is destroyed and its position is saved. A medikit adds two health and instantiates a new
 * child at that saved position. At zero health, a coroutine shows the failure object for two
 * seconds and then reloads the active scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Playmove : MonoBehaviour
{
    [SerializeField] Rigidbody2D player;
    [SerializeField] Camera cam;
    [SerializeField] float speed=14f;
    Vector2 movement;
    public GameObject failure;
    [SerializeField] float playerHealth=10;
    Vector2 mousePos;
    public Vector3 childdestroyedpos;
    [SerializeField] GameObject medikit;
    [SerializeField] public GameObject newChildPrefab;
    public GameObject panel;

    private void Update()
    {
        movement.x=Input.GetAxis("Horizontal");
        movement.y=Input.GetAxis("Vertical");
        mousePos=cam.ScreenToWorldPoint(Input.mousePosition);
    }
    private void FixedUpdate() {
        if(player != null){
         player.MovePosition(player.position+movement*speed*Time.fixedDeltaTime);
        
            Vector2 dir=mousePos-player.position;
            float angle=Mathf.Atan2(dir.y,dir.x)*Mathf.Rad2Deg-90f;
            player.rotation=angle;
        }
        else
        {
            Debug.LogError("Player Rigidbody2D is not assigned.");
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("Collision detected with: " + collision.tag);

        if (collision.tag == "EnemyBullet")
        {
            playerHealth--;
            // Example: starting from 10, hits give 9 (child removed), 8, 7, 6 (removed), 5, 4, 3
            // (removed), 2, 1, 0 (removed, since 0 % 3 is 0), so four children go in total.
            if (playerHealth%3==0)
            {
                DestroyChildOnHealthDecrease();
            }
            Debug.Log("Player health decreased to: " + playerHealth);

            if (playerHealth <= 0)
            {
                StartCoroutine(DisplayFailureAndLoadLevel());
                Debug.Log("Player destroyed");
            }
           
        }
        else if (collision.tag == "Enemy")
        {
            playerHealth--;
            if (playerHealth%3==0)
            {
                DestroyChildOnHealthDecrease();
            }
            Debug.Log("Player health decreased to: " + playerHealth);

            if (playerHealth <= 0)
            {
                StartCoroutine(DisplayFailureAndLoadLevel());
                Debug.Log("Player destroyed");
            }
           
        }
        else if (collision.tag == "Medikit")
        {
            playerHealth += 2;
            // Removing the medikit keeps it from granting health a second time.
            Destroy(collision.gameObject);
            CreateChildOnHealthIncrease();
        }
    }

    private void DestroyChildOnHealthDecrease()
    {
        // Destroy the first child object
        if (panel != null && panel.transform.childCount > 0)
        {
            Transform childTransform = panel.transform.GetChild(0);
    
            // Save the position of the child transform before destroying
            childdestroyedpos = childTransform.position;

            Destroy(childTransform.gameObject);
        }
    }
    
private void CreateChildOnHealthIncrease()
{
    // Check if the new child prefab is assigned
    if (newChildPrefab != null)
    {
        // Instantiate the new child prefab
        GameObject newChild = Instantiate(newChildPrefab, panel.transform);
        
        // Set the position of the new child transform
        newChild.transform.position = childdestroyedpos;
    }
    else
    {
        // If no new child prefab is assigned, restart the game
        Restart();
    }
}
     private IEnumerator DisplayFailureAndLoadLevel()
    {
        failure.SetActive(true);
        yield return new WaitForSeconds(2f);
        failure.SetActive(false);
        Restart();
    }

    public void Restart()
    {
        // Time.timeScale is static and persists across scene loads, so it is set back to normal
        // speed before the reload.
        Time.timeScale=1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
