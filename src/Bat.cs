/*
 * Bat that chases any Player-tagged object within radius, otherwise flies back to its spawn point,
 * and kills a Player touching its trigger. Each frame Update asks CheckPlayer for a target and
 * then chooses chase, return or idle.
 */
using UnityEngine;

public class Bat : MonoBehaviour
{
    private Vector3 initPos;
    private Animator anim;

    public float speed = 5;
    public float radius = 5;
    
    void Awake()
    {
        // Captured in Awake, before any movement, as the home point to return to.
        initPos = transform.position;
        anim = GetComponent<Animator>();
        
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        GameObject player = CheckPlayer();
        if (player != null)
        {

            anim.SetInteger("State", 1);
            Vector3 direction = player.transform.position - transform.position;
            transform.Translate(direction.normalized * speed * Time.deltaTime);

        }
        else
        {
            // Within 0.1 units of home counts as arrived; at speed 5 and 60 fps a step is about
            // 0.083 units, so the bat settles inside the tolerance instead of stepping past home
            // each frame.
            if ((transform.position - initPos).magnitude < 0.1f)
            {
                anim.SetInteger("State", 0);
            }
            else
            {
                anim.SetInteger("State", 1);
                Vector3 direction = initPos - transform.position;
                transform.Translate(direction.normalized * speed * Time.deltaTime);
            }

        }
    }

    GameObject CheckPlayer()
    {
        // Returns the first Player-tagged collider in the order the physics query reports them.
        Collider2D[] colls = Physics2D.OverlapCircleAll(transform.position, radius);
        for (int i = 0; i < colls.Length; i++)
        {
            if (colls[i].gameObject.tag=="Player")
            {
                return colls[i].gameObject;
            }
        }
        return null;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Player p = collision.gameObject.GetComponent<Player>();
        if (p!=null)
        {
            // Argument 1 plays the death animation instead of hiding the sprite.
            p.Die(1);
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(transform.position, radius);

    }
}
