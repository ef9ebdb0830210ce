/*
 * Waits wait_time seconds (five by default) after the scene starts, then loads the scene at build
 * index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class wait : MonoBehaviour
{
    public float wait_time = 5f;

    private void Start()
    {
        StartCoroutine(Wait_for_intro());
    }

    private IEnumerator Wait_for_intro(){
        yield return new WaitForSeconds(wait_time);
        SceneManager.LoadScene(1);
    }
}
