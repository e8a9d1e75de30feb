/*
 * Player bird driven by a Rigidbody2D. Space adds an upward impulse gated by a cooldown, and the
 * horizontal axis sets x velocity. Ground contact, tracked through Ground-tagged collisions,
 * chooses between fly, walk and eat animations. The animator integer state doubles as a guard, so
 * a clip starts only when it changes. Hazards call Die, which switches to DEAD, and the Dead clip
 * then plays once vertical velocity is zero.
 */
using UnityEngine;

public enum State
{
    FLIYING,
    IDDLE,
    WALKING,
    DEAD
}
[RequireComponent(typeof(Rigidbody2D))]
public class Player : MonoBehaviour
{
    Rigidbody2D rb;
    Animator anim;
    public State state;//FLYING, IDDLE, WALKING, DEAD
    bool grounded;
    public float flyImpulse;
    public float flyImpulseDelay;
    float flyImpulseCoolDown;
    public float moveSpeed;
    public bool alive;
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Starting the cooldown at the full delay lets the first Space press fly immediately.
        flyImpulseCoolDown = flyImpulseDelay;
        alive = true;
        state = State.IDDLE;
    }

    // Update is called once per frame
    void Update()
    {

        if (state != State.DEAD)
        {

            // Counts up from 0 after each impulse; with flyImpulseDelay 0.5 the next impulse is
            // allowed half a second later.
            flyImpulseCoolDown += Time.deltaTime;

            if (Input.GetKeyDown(KeyCode.Space) && flyImpulseCoolDown >= flyImpulseDelay)
            {
                // Adds to the current vertical velocity, so presses made while rising stack.
                rb.velocity += Vector2.up * flyImpulse;
                flyImpulseCoolDown = 0;
                state = State.FLIYING;
            }

            // Only x is overwritten; y keeps gravity and any impulse just applied.
            rb.velocity = new Vector2(Input.GetAxis("Horizontal") * moveSpeed, rb.velocity.y);

            if (!grounded)
            {
                // Comparing with the animator value keeps the clip from restarting every frame.
                if (anim.GetInteger("state") != 1)
                {
                    anim.Play("birdFly");
                    anim.SetInteger("state", 1);
                    state = State.FLIYING;
                }
            }
            else
            {
                if (Mathf.Abs(rb.velocity.x) > 0)
                {
                    if (anim.GetInteger("state") != 2)
                    {
                        anim.Play("birdJump");
                        anim.SetInteger("state", 2);
                        state = State.WALKING;
                    }
                }
                else
                {
                    if (anim.GetInteger("state") != 0)
                    {
                        anim.Play("birdEat");
                        anim.SetInteger("state", 0);
                    }
                }
            }
            // At zero x velocity neither branch runs, so the last facing is kept.
            if (rb.velocity.x > 0)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
            else if (rb.velocity.x < 0)
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }

        }

        // Sits outside the DEAD check, so a dead player plays Dead only when vertical velocity is
        // exactly 0, for example after landing.
        if (rb.velocity.y == 0 && state == State.DEAD)
        {
            anim.Play("Dead");
        }
    }
    /// <summary>
    /// deadType 0 hides the sprite, and any other value plays the second death animation. Once the
    /// state is DEAD, Update ignores all input.
    /// </summary>
    public void Die(int deadType)
    {
        state = State.DEAD;
        if (deadType == 0)
        {
            print("dead0");
            GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            print("dead2");
            anim.Play("birdDie2");
            anim.SetInteger("state", 3);
        }

    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            grounded = true;
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            grounded = false;
        }
    }

}
