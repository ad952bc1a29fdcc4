/*
 * Button handlers for the UI: loading scenes, clearing saved progress, and on-screen move and jump
 * controls that set the Player's input flags and horizAxis.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class UIManager : MonoBehaviour
{
    public Player playerScript;

    Touch inputTouch;
    bool isRightHolded, isLeftHolded;

    public void RetryButton()
    {
        // Always goes to build index 2, whatever scene is open.
        SceneManager.LoadScene(2);
    }

    private void FixedUpdate()
    {
        if (isRightHolded == true && isLeftHolded == false) 
        {
            playerScript.horizAxis = 1;
        }
        else if (isLeftHolded == true && isRightHolded == false)
        {
            playerScript.horizAxis = -1;
        }
        else
        {
            playerScript.horizAxis = 0;
        }

    }

    #region LevelMenu
    public void LoadLevelScene(int index)
    {
        SceneManager.LoadScene(index);
    }

    #endregion

    private void Update()
    {
       
    }

    #region Android Buttons
    public void DeleteProgressBtn()
    {
        // Wipes every PlayerPrefs key, including the walls flag that Level1Manager reads.
        PlayerPrefs.DeleteAll();
    }

    public void RotateLeft()
    {
        isRightHolded = false;
        isLeftHolded = true;
        playerScript.isAndroidLeft = true; 
    }

    public void Jump()
    {
        playerScript.Jump();
    }

    public void RotateRight()
    {
        isRightHolded = true;
        isLeftHolded = false;
        playerScript.isAndroidRight = true;
    }

    /// <summary>
    /// Release handler: clears both held states and both Player flags so Move stops walking.
    /// </summary>
    public void RightOrUp_UpBtn()
    {
        isRightHolded = false;
        isLeftHolded = false;
        playerScript.isAndroidLeft = false;
        playerScript.isAndroidRight = false;
    }
    #endregion
}
