/*
 * Shows a commando message for three seconds at level start, then checks every frame whether any
 * Enemy- or Player-tagged objects remain. If no enemies remain, it shows the success panel for
 * four seconds and loads the next scene. If no players remain, it shows the failure panel for two
 * seconds and reloads the current scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level2done : MonoBehaviour
{
    public GameObject successful;
    public GameObject failure;
    public GameObject commando;

    void Start()
    {
        StartCoroutine(CommandoSpeak());
    }

    void Update()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");

        // Once the level is won or lost this stops checking, so one coroutine ends it.
        if (enemies.Length == 0)
        {
           
            StartCoroutine(DisplaySuccessfulAndLoadLevel());
            enabled = false;
        }

        // Both checks run in the same frame, so if enemies and players are both gone, both
        // coroutines start.
        if (players.Length == 0)
        {
            StartCoroutine(DisplayFailureAndLoadLevel());
            enabled = false;
        }
    }

    IEnumerator DisplaySuccessfulAndLoadLevel()
    {
        successful.SetActive(true);
        yield return new WaitForSeconds(4f);
        successful.SetActive(false);

        // Check the current scene and load the corresponding next scene
        if (SceneManager.GetActiveScene().name == "Level 3")
            SceneManager.LoadScene("MainMenu");
        else
            SceneManager.LoadScene("Level 3");
    }

    IEnumerator DisplayFailureAndLoadLevel()
    {

        
        failure.SetActive(true);
        yield return new WaitForSeconds(2f);
        failure.SetActive(false);
        Restart();
    }

    IEnumerator CommandoSpeak()
    {
        commando.SetActive(true);
        yield return new WaitForSeconds(3f);
        commando.SetActive(false);
    }

    public void Restart()
    {
        // Restores normal time flow before reloading the active scene by name.
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
