/*
 * Trigger that reverses any GroundEnemie entering it by negating its direction.
 */
using UnityEngine;

public class TurningPoint : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        GroundEnemie g = collision.GetComponent<GroundEnemie>();
        if(g!=null)
            g.direction = g.direction * -1;
        
    }
}
