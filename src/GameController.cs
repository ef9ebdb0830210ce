using UnityEngine;
using UnityEngine.SceneManagement;


public class GameController : MonoBehaviour
{
        

private bool isPaused = false;
    

  

    void Update()
    {
        // Check if the Escape key is pressed
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The same Escape key toggles both ways, so this flag must match whether the PauseMenu
            // scene is currently loaded.
            if (isPaused)
            {
                Unpause();
            }
            else
            {
                Pause();
            }
        }
    }

    void Pause()
    {
        // Load the PauseMenu scene
        SceneManager.LoadScene("PauseMenu", LoadSceneMode.Additive);
        isPaused = true;
    }

    void Unpause()
    {
        // Unload the PauseMenu scene
        SceneManager.UnloadSceneAsync("PauseMenu");
        isPaused = false;
    }
}
