/*
 * Waits for the first click or tap, then plays the loading and canvas animations and, one second
 * later, loads the next scene in build order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    bool isPressed;
    public GameObject loadingText, touchHereToConitnueText;
    Animator canvasAnim;
    private void Start()
    {
        canvasAnim = GetComponent<Animator>();
    }
    private void Update()
    {
        if (!isPressed && Input.GetMouseButtonDown(0))
        {
         StartCoroutine(switchToNextScene());
        }
    }
    IEnumerator switchToNextScene()
    {
        // Set before the first yield, so clicks in the following frames don't start the coroutine
        // again.
        isPressed = true;
        loadingText.SetActive(true);
        loadingText.GetComponent<Animator>().Play("LoadingAnimation");

        touchHereToConitnueText.SetActive(false); // "touch here to continue" 

        canvasAnim.Play("CanvasAnimation"); // scale down from the splash screen

        yield return new WaitForSeconds(1f);

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1); // assuming next scene is level selection

    }
}
