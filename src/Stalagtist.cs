using UnityEngine;

public class Stalagtist : Obstacle
{
    Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.isKinematic = true;
    }

    /// <summary>
    /// The body stays kinematic and still until something enters its trigger, then falls under
    /// physics.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        rb.isKinematic = false;
    }
}
