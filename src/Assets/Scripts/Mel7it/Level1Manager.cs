using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Level1Manager : MonoBehaviour
{
    public Transform playerPos;
    public Transform rock1SpawnPos, rock2SpawnPos, rock3SpawnPos, rock4SpawnPos, spikeSpawnPos;
    public GameObject winPanel, rock1, Spikes, ObstacleMel7it, walls;

    bool isObj1, isObj2, isObj3, isObj4, isObj5, isObj6;

    private void Start()
    {
        if (PlayerPrefs.HasKey("walls") && (PlayerPrefs.GetInt("walls") == 1))
        {
            BoxCollider2D[] wallchilds = walls.GetComponentsInChildren<BoxCollider2D>();
            foreach (BoxCollider2D w in wallchilds)
            {
                w.enabled = false;
            }
        }
    }
    private void Update()
    {
        if (playerPos.position.x > -8F && !isObj1) // first exsisting rock 
        {
            Instantiate(rock1, rock1SpawnPos.position, Quaternion.identity, transform); // first rock

            isObj1 = true;
        }
        if (playerPos.position.x > -6F && !isObj2) // rock that destroys the ground it lands on
        {
            GameObject r = Instantiate(rock1, rock2SpawnPos.position, Quaternion.identity, transform); // first rock

            r.GetComponent<Level1RockScript>().canDestroy = true;

            isObj2 = true;
        }
        if (playerPos.position.x > -4F && !isObj3)
        {
            // normal one
            Instantiate(rock1, rock3SpawnPos.position, Quaternion.identity, transform); // first rock

            isObj3 = true;
        }

        if (playerPos.position.x > -1F && !isObj4)
        {
            GameObject r2 = Instantiate(rock1, rock4SpawnPos.position, Quaternion.identity, transform); // first rock
            r2.GetComponent<Rigidbody2D>().gravityScale = .05f; // rock moves down slightly 
            r2.GetComponent<Level1RockScript>().canDestroy = true;
            r2.GetComponent<Level1RockScript>().canMove = true;


            isObj4 = true;
        }
        if (playerPos.position.x > .5F && !isObj5)
        {
            Instantiate(Spikes, spikeSpawnPos.position, Quaternion.identity, transform); // first spikes

            isObj5 = true;
        }
        if (playerPos.position.x > 2.4F && !isObj6)
        {
            ObstacleMel7it.SetActive(true); 

            isObj6 = true;
        }


        if (playerPos.position.x > 8.5F)
        {
            PlayerPrefs.SetInt("walls", 1);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        if (playerPos.position.x < -9.4f)
        {
            // WIN LEVEL
            winPanel.SetActive(true);
            Time.timeScale = 0f;
        }

        if ( playerPos.position.y < -6F )
        {
            if (playerPos.localPosition.x >= 3F && playerPos.localPosition.x <= 4F)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1); // hofra lvl 

            }
            else
            {
                playerPos.GetComponent<Player>().Die();
            }
        }
        if(playerPos.localPosition.x < -0.5f)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 2); // skip optimized lvl 
        }
    }
}
