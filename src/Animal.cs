/*
 * Base for walking animals: a facing direction of plus or minus one, a sprite flip kept in step
 * with it, and a moving flag with an animator bool that subclasses use to step toward nextPos.
 */
using UnityEngine;

public abstract class Animal : MonoBehaviour
{
    public enum Direction
    {
        /// <summary>
        /// The values -1 and 1 are cast to int and used as a sign, so multiplying by -1 flips the
        /// direction.
        /// </summary>
        Left = -1,
        Right = 1
    };

    public bool isMoving = false;
    public float walkDistance = 1.0f;
    public float speed = 1;

    [SerializeField] private Animator m_anim;
    [SerializeField] private SpriteRenderer m_renderer;
    [SerializeField] protected AudioSource m_audio;

    protected Vector2 nextPos;

    public abstract void Move();

    public Direction direction = Direction.Right;

    // Use this for initialization
    void Start()
    {
        // Start moving if needed
        if (isMoving)
        {
            MoveAnimal();
        }
    }

    // Invert the direction (1, -1) and horizontal flip sprite
    public void InvertDirection()
    {
        // Right (1) times -1 gives -1, which is Left, and the branch below then mirrors the
        // sprite.
        int newDirection = ((int)direction * -1);

        direction = (Direction)newDirection;

        // Invert sprite fliping if needed
        if (newDirection > 0)
        {
            m_renderer.flipX = false;
        }
        else
        {
            m_renderer.flipX = true;
        }
    }

    public void MoveAnimal()
    {
        isMoving = true;
        // Resetting the target to the current position keeps a subclass from sliding toward an old
        // nextPos before its Move sets a new one.
        nextPos = transform.position;
        m_anim.SetBool("Moving", true);
    }

    public void StopMoveAnimal()
    {
        isMoving = false;
        m_anim.SetBool("Moving", false);
    }
}
