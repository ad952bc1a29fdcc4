/*
 * Each frame compares the player's local position with fixed marks: passing x 9, 11.5, 12.5, 13.5
 * and 15.3 switches the five rocks on in turn, x 17 loads the previous scene in build order, and
 * falling below y -11 kills the player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HofraLevel1Manager : MonoBehaviour
{
    public Transform playerPos;
    public GameObject rock1, rock2, rock3, rock4, rock5;
    private void Update()
    {
        CheckPlayerPos();
    }

    void CheckPlayerPos()
    {
        // The checks are not exclusive, so at x 14 rocks one to four are all active and SetActive
        // repeats every frame.
        if (playerPos.localPosition.x >= 9f)
        {
            rock1.SetActive(true);
        }
        if (playerPos.localPosition.x >= 11.5f)
        {
            rock2.SetActive(true);
        }
        if (playerPos.localPosition.x >= 12.5f)
        {
            rock3.SetActive(true);
        }
        if (playerPos.localPosition.x >= 13.5f)
        {
            rock4.SetActive(true);
        }
        if (playerPos.localPosition.x >= 15.3f)
        {
            rock5.SetActive(true);
        }
        if (playerPos.localPosition.x >= 17)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        }

        if (playerPos.localPosition.y < -11)
        {
            playerPos.GetComponent<Player>().Die();
        }

    } //check player's pos and activate rock or do some logic
}
