/*
 * Drives a melee enemy that chases the Player-tagged object once ActivationScript.isActivated is
 * set, alternating two attack animations, Fire and Fire2, when close. Like the other enemy
 * handlers, it stops on the shared enemyDead and playerdead flags. It disables its body on death
 * and idles when the player dies.
 */
using UnityEngine;
using UnityEngine.AI;

public class RobGirlHandler : MonoBehaviour {

    private NavMeshAgent agent;
    private Animator anim;
    private Animator panim;
    private GameObject Player;
    private bool called;
    private bool isDead;
    private bool NotWalk;
    private bool fire1,fire2;

	// Use this for initialization
	void Start () {
        // Resets the shared static at level start, so enemies stay still until something sets it
        // again, such as a ray hit in PlayerAnimationHandler.
        ActivationScript.isActivated = false;
        NotWalk = false;
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        Player = GameObject.FindGameObjectWithTag("Player");
        panim = Player.GetComponent<Animator>();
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
                agent.SetDestination(Player.transform.position);
                // Melee range is five units past the stopping distance.
                if (distance <= agent.stoppingDistance + 5 && !EnemyHealthHandler.enemyDead)
                {
                    anim.SetBool("canwalk", false);
                    // A hit reaction is never interrupted by an attack.
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("hit"))
                    {
                        // fire1 and fire2 alternate the attacks. With both false, Fire plays once
                        // Fire2 has finished, and both become true. On a later frame, once Fire
                        // has finished, Fire2 plays and both reset. So attacks go Fire, Fire2,
                        // Fire, and so on.
                        if (!fire1)
                        {
                            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Fire2"))
                            {
                                anim.Play("Fire");
                                fire1 = true;
                                fire2 = true;
                            }
                        }
                        else if (fire2)
                        {
                            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Fire"))
                            {
                                anim.Play("Fire2");
                                fire1 = false;
                                fire2 = false;
                            }
                        }
                    }
                    transform.LookAt(Player.transform.position);
                }
                else if (!EnemyHealthHandler.enemyDead)
                {
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Walk"))
                    {
                        anim.Play("Walk");
                    }
                }
            }
           

            // Runs once: removes collision and physics, stops the agent, then plays death.
            if (EnemyHealthHandler.enemyDead && !called)
            {
                called = true;
                GetComponent<CapsuleCollider>().enabled = false;
                Destroy(GetComponent<Rigidbody>());
                agent.enabled = false;
                anim.Play("Death");
            }

            // Checked every frame, so idle is replayed if another state takes over.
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
