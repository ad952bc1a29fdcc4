/*
 * Runs the first level by the player's x position: crossing marks from left to right spawns rocks
 * as children of this object, drops spikes and shows an obstacle, each only once thanks to its
 * flag. Going past x 8.5 saves the walls flag and reloads the scene, whose Start then switches off
 * the wall colliders. Reaching the far left wins and pauses the game, and a fall either leads to
 * another scene or kills the player.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Level1Manager : MonoBehaviour
{
    public Transform playerPos;
    public Transform rock1SpawnPos, rock2SpawnPos, rock3SpawnPos, rock4SpawnPos, spikeSpawnPos;
    public GameObject winPanel, rock1, Spikes, ObstacleMel7it, walls;

    bool isRock1Spawned, isRock2Spawned, isRock3Spawned, isRock4Spawned, isSpikesSpawned, isObstacleActivated;

    private void Start()
    {
        // Only a saved value of 1 disables the colliders; any other value, or no key at all,
        // leaves the walls solid.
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
        // Example: with the player at x -5, rocks one and two have spawned and the other flags are
        // still false.
        if (playerPos.position.x > -8F && !isRock1Spawned) // first exsisting rock 
        {
            Instantiate(rock1, rock1SpawnPos.position, Quaternion.identity, transform); // first rock

            isRock1Spawned = true;
        }
        if (playerPos.position.x > -6F && !isRock2Spawned) // rock that destroys the ground it lands on
        {
            GameObject r = Instantiate(rock1, rock2SpawnPos.position, Quaternion.identity, transform); // first rock

            r.GetComponent<Level1RockScript>().canDestroy = true;

            isRock2Spawned = true;
        }
        if (playerPos.position.x > -4F && !isRock3Spawned)
        {
            // normal one
            Instantiate(rock1, rock3SpawnPos.position, Quaternion.identity, transform); // first rock

            isRock3Spawned = true;
        }

        if (playerPos.position.x > -1F && !isRock4Spawned)
        {
            GameObject r2 = Instantiate(rock1, rock4SpawnPos.position, Quaternion.identity, transform); // first rock
            // Low gravity makes this rock sink slowly; with canMove set, it is held on the
            // player's first touch in Level1RockScript.
            r2.GetComponent<Rigidbody2D>().gravityScale = .05f; // rock moves down slightly 
            r2.GetComponent<Level1RockScript>().canDestroy = true;
            r2.GetComponent<Level1RockScript>().canMove = true;


            isRock4Spawned = true;
        }
        if (playerPos.position.x > .5F && !isSpikesSpawned)
        {
            Instantiate(Spikes, spikeSpawnPos.position, Quaternion.identity, transform); // first spikes

            isSpikesSpawned = true;
        }
        if (playerPos.position.x > 2.4F && !isObstacleActivated)
        {
            ObstacleMel7it.SetActive(true); 

            isObstacleActivated = true;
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
            // Only a fall between local x 3 and 4 counts as entering the pit; it loads the next
            // build index instead of killing the player.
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
