/*
 * Eases toward target in x and y each physics step, then shifts -10 along local z.
 */
using UnityEngine;

public class FollowLerp : MonoBehaviour
{
    public Transform target;
    public float speed = 1f;

    void FixedUpdate()
    {
        transform.position = Vector2.Lerp(transform.position, target.position, Time.deltaTime * speed);

        transform.Translate(0, 0, -10);
    }
}
