/*
 * Once the player walks left past local x -16, locks input and the player, turns the whole level
 * toward 180 degrees about z in a coroutine, then hands control back; passing x 0.8 loads the next
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level3Manager : MonoBehaviour
{

    public GameObject inputPanel;
    bool isInputEnabled = true;
    public Transform playerPos, hiddenWalls;

    const float rotSpeed = 4;
    public GameObject wholeLevel;
    Vector3 rot = Vector3.zero;

    private void Start()
    {
        // Target Euler angles for the turn: a z of 180 flips the level upside down.
        rot.z = 180;
    }
    private void Update()
    {
        if(playerPos.localPosition.x < -16 && isInputEnabled)
        {
            // Cleared first so the turn starts only once, since the player's x stays below -16
            // while it runs.
            isInputEnabled = false;
            inputPanel.SetActive(false);
            playerPos.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
            playerPos.GetComponent<Collider2D>().enabled = false;
            playerPos.GetComponent<Player>().enabled = false;
            StartCoroutine(groundRotation());
        }

        if(playerPos.localPosition.x > .8f)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }

    IEnumerator groundRotation()
    {
        while (wholeLevel.transform.eulerAngles.z < 180)
        {
            wholeLevel.transform.eulerAngles = Vector3.RotateTowards(wholeLevel.transform.eulerAngles, rot, rotSpeed * Time.fixedDeltaTime, 1f);
            yield return null;
        }
        playerPos.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        playerPos.GetComponent<Rigidbody2D>().freezeRotation = true;
        playerPos.GetComponent<Collider2D>().enabled = true;
        inputPanel.SetActive(true);
        playerPos.GetComponent<Player>().enabled = true;
        // The walls are moved into place only after the flip has finished.
        hiddenWalls.position = new Vector3(-19f, 0, 0);
    }
}
