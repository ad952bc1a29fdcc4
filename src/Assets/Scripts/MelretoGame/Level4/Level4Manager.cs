/*
 * Each frame the rock chases the player at 4 units per second; reaching local y -3 shows the panel
 * and sets time scale to zero, which stops the chase.
 */
using UnityEngine;

public class Level4Manager : MonoBehaviour
{
    const float followSpeed = 4f;
    public GameObject moreLevelsPanel;
    public Transform rock , playerPos;


    private void Update()
    {
        rock.position = Vector3.MoveTowards(rock.position, playerPos.position, followSpeed * Time.deltaTime);
        if(playerPos.localPosition.y <= -3)
        {
            moreLevelsPanel.SetActive(true);
            Time.timeScale = 0f;
        }
    }
}
