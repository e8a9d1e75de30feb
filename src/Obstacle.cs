/*
 * Kills a Player on solid contact; deadType 0 hides its sprite, and any other value plays the
 * death animation.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    //0 => Desaparece, 1 => Rompe el suelo
    public int deadType = 1;

    void OnCollisionEnter2D(Collision2D collision)
    {
        Player p = collision.gameObject.GetComponent<Player>();
        if (p != null)
        {
            p.Die(deadType);
        }
    }
}
