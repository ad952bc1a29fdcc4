/*
 * On the first player collision, makes the rock's sprite visible and adds one to the level
 * manager's rock counter; isInc blocks repeats.
 */
using UnityEngine;

public class Level2RocksInvisibilty : MonoBehaviour
{
    public Level2Manager levelMan;

    bool isInc;
    private void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "Player" && !isInc)
        {
            
            GetComponent<SpriteRenderer>().enabled = true;
            levelMan.rockCounter++;
            isInc = true;
        }
    }
}
