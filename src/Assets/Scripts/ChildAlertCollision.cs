/*
 * While the player touches this child, its parent takes the child's tag; the parent's own tag,
 * cached in Awake, is restored when contact ends.
 */
using UnityEngine;

public class ChildAlertCollision : MonoBehaviour
{
    string parentTag;


    private void Awake()
    {
        parentTag = transform.parent.tag;
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            transform.parent.tag = gameObject.tag; 
        }
    }

    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            transform.parent.tag = parentTag; 
        }
    }
}
