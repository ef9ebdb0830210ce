/*
 * Menu button handlers: one loads the StoryLoading scene by name, two pairs show and hide the
 * credit and about panels, and one quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadNextScene : MonoBehaviour
{
    public GameObject credit;
    public GameObject about;

    public void StartGame()
    {
       
        SceneManager.LoadScene("StoryLoading");
    }
    public void creditgoesto()
    {
        credit.SetActive(true);
    }

    public void back()
    {
        credit.SetActive(false);
    }
    public void aboutpage()
    {
        about.SetActive(true);
    }
    public void aboutpageclose()
    {
        about.SetActive(false);
    }

    public void QuitGame()
    {
        
        Application.Quit();
    }
}
