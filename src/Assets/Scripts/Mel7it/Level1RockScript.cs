/*
 * Behaviour for spawned rocks: each ground hit shakes the main camera, a canDestroy rock also
 * destroys the ground it struck, and a canMove rock is held in Y while the player touches it.
 */
using UnityEngine;

public class Level1RockScript : MonoBehaviour
{
    public bool canDestroy, canMove;
    CameraShake cam;
    bool stoppedAlready; // for rocks that need to move only once 

    private void Start()
    {
        cam = Camera.main.GetComponent<CameraShake>(); // for camera shake 
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Ground")
        {
            StartCoroutine(cam.Shake(.15f,.5f)); // camera shake routine

            if (canDestroy)
            {
                Destroy(col.gameObject);
            }

        }

        // stoppedAlready limits the hold to the first player contact, while the release on exit
        // still runs every time.
        if(col.gameObject.tag == "Player" && canMove && !stoppedAlready)
        {
            stoppedAlready = true;
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;
        }
    }

    private void OnCollisionExit2D(Collision2D col)
    {
        if(col.gameObject.tag == "Player" && canMove)
        {
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX;
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        }
     
    }
    private void Update()
    {
        // Removes rocks that have dropped below y -10.
        if (transform.position.y < -10) // rock fell in hofra
            Destroy(gameObject);
    }
}
