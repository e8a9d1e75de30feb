/*
 * Spike that kills any Player entering its trigger, using death type 1.
 */
using UnityEngine;

public class Espino : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Player p = collision.gameObject.GetComponent<Player>();
        if (p != null)
        {
            p.Die(1);
        }
    }
}
