using UnityEngine;

public class GroundEnemie : Obstacle
{
    public float normalSpeed;
    public float chasingSpeed;

    public float movSpeed;
    Rigidbody2D rb;
    public float direction;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        movSpeed = normalSpeed;
        // Starts moving right. A TurningPoint flips the sign.
        direction = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // Only horizontal velocity is set, so vertical velocity is forced to zero every frame.
        rb.velocity = (movSpeed * direction) * Vector2.right;
    }

}
