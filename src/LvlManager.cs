using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LvlManager : MonoBehaviour
{
    public Player player;
    public string name;
    public Animator anim;
    bool started;
    // Start is called before the first frame update
    void Start()
    {
        started = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The intro plays only once, on the first release of Jump.
        if (Input.GetButtonUp("Jump") && !started)
        {
            anim.Play("intro_play");
            started = true;
        }
        if (player.state == State.DEAD)
        {
            StartCoroutine(PlayerDead());
        }
    }

    IEnumerator PlayerDead()
    {
        // The 1.5 second wait lets the death animation show before the scene named by name is
        // loaded.
        yield return new WaitForSeconds(1.5f);
        GameManager.LoadScene(name);
    }
}
