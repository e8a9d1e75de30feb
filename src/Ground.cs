/*
 * Ground section that switches every listed GroundEnemie to chasingSpeed while a Player touches
 * it, and back to normalSpeed when that contact ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class Ground : MonoBehaviour
{
    public List<GroundEnemie> enemies;

    void OnCollisionEnter2D(Collision2D collision)
    {
        Player p = collision.gameObject.GetComponent<Player>();

        if (p != null)
        {
            foreach (GroundEnemie item in enemies)
            {
                // movSpeed is the value GroundEnemie applies to its velocity each frame.
                item.movSpeed = item.chasingSpeed;
            }
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        Player p = collision.gameObject.GetComponent<Player>();

        if (p != null)
        {
            foreach (GroundEnemie item in enemies)
            {
                item.movSpeed = item.normalSpeed;
            }
        }
    }
}
