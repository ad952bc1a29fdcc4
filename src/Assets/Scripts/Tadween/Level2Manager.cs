/*
 * Drives the second level: standing within 0.7 units of one of three marks enables that hidden
 * rock's collider and links the rock back here, and once all three rocks have been touched a
 * 21-second countdown shows on screen. Moving left of x -8 shows a spiked rock, which chases the
 * player at 7 units per second once they rise above y 0.4; x -17 loads the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level2Manager : MonoBehaviour
{
    public Transform pos1, pos2, pos3,playerPos;
    public Collider2D rock1, rock2, rock3;
    public GameObject spikedRock;
    /// <summary>
    /// Raised by Level2RocksInvisibilty, once per rock, on the player's first touch.
    /// </summary>
    public int rockCounter;
    public Text tiltingCounterTxt;
    public Player playerScript;

    bool canRockFollow, isCounting;
    bool isSpikedRockActivated;
    float timer = 21f;
    void Update()
    {
        if (Vector2.Distance(playerPos.position, pos1.position) < 0.7f)
        {
            rock1.enabled = true;
            rock1.GetComponent<Level2RocksInvisibilty>().levelMan = this;
        }
        if (Vector2.Distance(playerPos.position, pos2.position) < .7f)
        {
            rock2.enabled = true;
            rock2.GetComponent<Level2RocksInvisibilty>().levelMan = this;
        }
        if (Vector2.Distance(playerPos.position, pos3.position) < .7f)
        {
            rock3.enabled = true;
            rock3.GetComponent<Level2RocksInvisibilty>().levelMan = this;
        }

        if(rockCounter == 3 && !isCounting)
        {
            StartCoroutine(startCounter());
        }

        if(playerPos.localPosition.x < -8f && !isSpikedRockActivated)
        {
            isSpikedRockActivated = true;
            spikedRock.SetActive(true);
        }

        if (isSpikedRockActivated)
        {
            if (playerPos.localPosition.y > 0.4f)
            {
                // Once set, the chase never turns off, even if the player drops back down.
                canRockFollow = true;
            }
        }
        if (canRockFollow)
        {
            spikedRock.transform.position = Vector3.MoveTowards(spikedRock.transform.position, playerPos.position, 7f * Time.deltaTime);
        }
        if(playerPos.localPosition.x < -17)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
    IEnumerator startCounter()
    {
        isCounting = true;
        tiltingCounterTxt.gameObject.SetActive(true);

        while (timer > 0)
        {
            timer -= Time.deltaTime;
            // The number is shown truncated, so a timer of 20.6 reads 20.
            tiltingCounterTxt.text = ((int)timer).ToString();
            yield return null;
        }
        // Reached once the timer drops to zero or below.
        tiltingCounterTxt.text = "Thanks for waisting your time";
    }
}
