/*
 * Drives a ranged enemy that waits for ActivationScript.isActivated, then chases the Player-tagged
 * object with its NavMeshAgent, firing when close and walking otherwise. The shared enemyDead and
 * playerdead flags stop the chase. Enemy death disables its body and plays Death once, and player
 * death holds it in idle. GirlFireStart spawns the effect and the projectile at golaSpawn.
 */
using UnityEngine;
using UnityEngine.AI;

public class GirlVillianHandler : MonoBehaviour {

    public GameObject gola;
    public GameObject effect;
    public Transform golaSpawn;
    private NavMeshAgent agent;
    private Animator anim;
    private Animator panim;
    private GameObject Player;
    private bool called;
    private bool isDead;
    private bool NotWalk;
	// Use this for initialization
	void Start () {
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
            // NotWalk starts false here, so canwalk is set true on the first activated frame only.
            if (!NotWalk)
            {
                NotWalk = true;
                anim.SetBool("canwalk", true);
            }
            float distance = Vector3.Distance(transform.position, Player.transform.position);

            if(!EnemyHealthHandler.enemyDead && !PlayerHealthHandler.playerdead)
            { 
                agent.SetDestination(Player.transform.position);
                // Attack range is ten units past the agent's stopping distance. With a stopping
                // distance of 5, it fires from 15 units away.
                if (distance <= agent.stoppingDistance+10 && !EnemyHealthHandler.enemyDead)
                {
                    anim.SetBool("canwalk", false);
                    // A playing hit reaction is not cut off by Fire.
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("hit"))
                    {
                        anim.Play("Fire"); 
                    }
                    else
                    {
                    }
                    transform.LookAt(Player.transform.position);
                }
                else if (!EnemyHealthHandler.enemyDead)
                {
                    // Walk is started only when not already playing, so the clip doesn't restart
                    // every frame.
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Walk"))
                    {
                        anim.Play("Walk");
                    }
                }
            }
        

            // Runs once: removes the collider and rigidbody so the body stops taking hits or
            // physics, stops its agent, then plays death.
            if (EnemyHealthHandler.enemyDead && !called)
            {
                called = true;
                GetComponent<CapsuleCollider>().enabled = false;
                Destroy(GetComponent<Rigidbody>());
                agent.enabled = false;
                anim.Play("Death");
                gola.SetActive(false);
            }

            // This is checked every frame, so idle is replayed if another state takes over.
            if (PlayerHealthHandler.playerdead)
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                {
                    anim.Play("idle");
                }
            }
        }
	}



    public void GirlFireStart()
    {
        Instantiate(effect, golaSpawn.position, golaSpawn.rotation);
        Instantiate(gola, golaSpawn.position, golaSpawn.rotation);
    }
    public void GirlFireStop()
    {
    }
}
