using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LoadingScreen : MonoBehaviour
{
    public Slider loadingSlider;
    public Text loadingText;
    public float loadDuration = 90f;
    private bool isLoaded = false;
    private string[] loadingMessages = { "Loading scenes...", "Gathering weapons...", "Collecting resources...", "Preparing environment...", "Loading assets...", "Initializing game..." };
    private float textChangeInterval = 5f;
    private float nextTextChangeTime;
    // Start is called before the first frame update
    void Start()
    {
        loadingSlider.value = 0f;
        loadingText.text = "Collecting resources...";
        // Text first changes after 5 seconds of elapsed load time, then every 5 seconds after
        // that.
        nextTextChangeTime = textChangeInterval;
        StartCoroutine(LoadCoroutine());
    }

    // Update is called once per frame
    void Update()
    {
        // Check if the Space key is pressed
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Transition to the game scene
            if (!isLoaded)
            {
                CompleteLoading();
                StartCoroutine(LoadScene("Level1"));
            }
        }
    }

    IEnumerator LoadCoroutine()
    {
        float elapsedTime = 0f;
        // Ends after loadDuration seconds of counted time, or early once CompleteLoading sets
        // isLoaded.
        while (elapsedTime < loadDuration && !isLoaded)
        {
            // Time spent in the random waits below is not added, so the real duration runs longer
            // than loadDuration.
            elapsedTime += Time.deltaTime;

            // Pause the loading bar briefly at random intervals
            if (Random.value < 0.1f)
            {
                // About one frame in ten pauses for 0.1 to 0.5 seconds to make the bar stutter.
                yield return new WaitForSeconds(Random.Range(0.1f, 0.5f));
            }

            // Update the loading bar
            loadingSlider.value = elapsedTime / loadDuration;

            // Check if it's time to change the loading text
            if (elapsedTime >= nextTextChangeTime)
            {
                ChangeLoadingText();
                // Adds to the schedule rather than resetting from now, so change times stay on
                // multiples of 5.
                nextTextChangeTime += textChangeInterval; // Set next text change time
            }

            yield return null;
        }

        // When loading is complete, transition to the game scene
        if (!isLoaded)
        {
            CompleteLoading();
            // Transition to the game scene
            StartCoroutine(LoadScene("Level1"));
        }
    }

    void ChangeLoadingText()
    {
        // Randomize the text
        int randomIndex = Random.Range(0, loadingMessages.Length);
        loadingText.text = loadingMessages[randomIndex];
    }

    void CompleteLoading()
    {
        // Fill the loading bar
        loadingSlider.value = 1f;
        isLoaded = true;
        loadingText.text = "Resources collected!";
        // Stops the fill loop; it is called before LoadScene is started so the new coroutine is
        // not stopped too.
        StopAllCoroutines();
    }

    // Coroutine to load the next scene after a delay
    IEnumerator LoadScene(string sceneName)
    {
        // Scaled wait, giving a second to show the completed bar and message.
        yield return new WaitForSeconds(1f); // Adjust the delay time as needed
        SceneManager.LoadScene(sceneName);
    }
}
