/*
 * Animal that hops walkDistance along its facing direction: Move plays the sound and sets the
 * target, and Update glides there at speed.
 */
using UnityEngine;

public class Frog : Animal
{
    public override void Move()
    {
        m_audio.Play();

        nextPos = transform.position + new Vector3(walkDistance * (int)direction, 0, 0);
    }

    void Update()
    {
        // If the animal is moving, move
        if (isMoving)
        {
            transform.position = Vector2.MoveTowards(transform.position,
                nextPos, Time.deltaTime * speed);
        }
    }
}
