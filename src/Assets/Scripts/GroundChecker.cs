/*
 * Keeps the parent Player's isGrounded flag in step with this trigger touching objects tagged
 * Ground, and Player.Jump checks that flag.
 */
using UnityEngine;


public class GroundChecker : MonoBehaviour
{
    Player p;

    private void Start()
    {
        p = GetComponentInParent<Player>();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Ground")
        {
            p.isGrounded = true;
        }

    }
    /// <summary>
    /// Sets the flag again on every step of overlap, so it stays true for as long as contact lasts.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "Ground")
        {
            p.isGrounded = true;
        }
    }
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Ground")
        {
            p.isGrounded = false;
        }
    }
}
