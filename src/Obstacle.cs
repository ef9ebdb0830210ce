using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Obstacle : MonoBehaviour
{
    private GameObject player;
    public GameObject failure;

    void Start()
    {
        // Requires an object tagged Player in the scene when this starts.
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Check if the collided object has the tag "Border"
        if (collision.tag == "Border")
        {
            // Destroy the obstacle
            Destroy(gameObject);
        }
        // Check if the collided object is the player
        else if (collision.tag == "Player")
        {
            // Display failure message and load level; run on the player, so the reload still comes
            // when this obstacle reaches a border and is destroyed first.
            player.GetComponent<MonoBehaviour>().StartCoroutine(DisplayFailureAndLoadLevel());
            // Each player contact starts another coroutine, so repeated touches can each schedule
            // a reload.
            Debug.Log("Collision of player");
        }
    }

    IEnumerator DisplayFailureAndLoadLevel()
    {
       
        // failure must be assigned, or the coroutine throws before the reload.
        failure.SetActive(true);

        
        yield return new WaitForSeconds(2f);

      
        failure.SetActive(false);

        
        SceneManager.LoadScene("Level1");
    }

    public void RestartGame()
    {
        // Resets timeScale in case the scene was left paused, because it persists across scene
        // loads.
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
