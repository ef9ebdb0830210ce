using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class DelayedSceneTransition : MonoBehaviour
{
    public float delay = 40f; // Time delay in seconds
    public string nextSceneName = "Intro"; // Name of the scene to transition to

    void Start()
    {
        StartCoroutine(TransitionAfterDelay());
    }

    IEnumerator TransitionAfterDelay()
    {
        // Scaled time, so a paused timeScale of zero would hold the transition.
        yield return new WaitForSeconds(delay);
        // The name must match a scene in the build settings or loading fails.
        SceneManager.LoadScene(nextSceneName);
    }
}
