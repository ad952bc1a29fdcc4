/*
 * Shows the splash scene for one second after it starts, then loads the next scene in build order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashMenu : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine(StartAfterAnimation());
    }

    IEnumerator StartAfterAnimation()
    {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1); // assuming next scene is main menu
    }
}
