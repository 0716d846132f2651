/*
 * Drives another chasing enemy. After ActivationScript.isActivated is set, it follows the
 * Player-tagged object with its NavMeshAgent, turns to face it, and plays Fire within range or
 * Walk outside it. The shared enemyDead flag ends the chase and triggers a one-time death, and
 * playerdead holds it in idle.
 */
using UnityEngine;
using UnityEngine.AI;

public class cowBoyHandler : MonoBehaviour {

    private NavMeshAgent agent;
    private Animator anim;
    private Animator panim;
    private GameObject Player;
    private bool called;
    private bool isDead;
    private bool NotWalk;
	// Use this for initialization
	void Start () {
       
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        Player = GameObject.FindGameObjectWithTag("Player");
        panim = Player.GetComponent<Animator>();
        NotWalk = true;
	}
	
	// Update is called once per frame
	void Update () {
        if (ActivationScript.isActivated)
        {
            if (!NotWalk)
            {
                NotWalk = true;
                anim.SetBool("canwalk", true);
            }
            float distance = Vector3.Distance(transform.position, Player.transform.position);

            if(!EnemyHealthHandler.enemyDead && !PlayerHealthHandler.playerdead)
            {
                // The destination is refreshed every frame so the agent follows the moving player.
                agent.SetDestination(Player.transform.position);
                // Range is the stopping distance plus five. For example, 2 + 5 gives 7 units.
                if (distance <= agent.stoppingDistance + 5 && !EnemyHealthHandler.enemyDead)
                {
                    anim.SetBool("canwalk", false);
                    // Fire is skipped while the hit reaction plays, so damage reactions finish
                    // first.
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("hit"))
                    {
                        anim.Play("Fire");
                    }
                    transform.LookAt(Player.transform.position);
                }
                else if (!EnemyHealthHandler.enemyDead)
                {
                    // Walk starts only when not already playing, which keeps the clip from
                    // restarting every frame.
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Walk"))
                    {
                        anim.Play("Walk");
                    }
                }
            }

           

            // Runs once: disables collision, physics and the agent, then plays death.
            if (EnemyHealthHandler.enemyDead && !called)
            {
                called = true;
                GetComponent<CapsuleCollider>().enabled = false;
                Destroy(GetComponent<Rigidbody>());
                agent.enabled = false;
                anim.Play("Death");
            }

            if (PlayerHealthHandler.playerdead)
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                {
                    anim.Play("idle");
                }
            }
        }
	}
}
