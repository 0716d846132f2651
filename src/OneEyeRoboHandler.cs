/*
 * Drives a gun-carrying enemy. Once ActivationScript.isActivated is set, it follows the
 * Player-tagged object with its NavMeshAgent, plays Fire within range and Walk outside it, and
 * reacts to the shared enemyDead and playerdead flags. RoboFireStart shows the gun object.
 * RoboFireStop, a hit reaction and player death hide it.
 */
using UnityEngine;
using UnityEngine.AI;

public class OneEyeRoboHandler : MonoBehaviour {

    public GameObject gun;
    private NavMeshAgent agent;
    private Animator anim;
    private Animator panim;
    private GameObject Player;
    private bool called;
    private bool isDead;
    private bool NotWalk;
	// Use this for initialization
	void Start () {
        NotWalk = true;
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
                // Range is the stopping distance plus ten units. For example, 5 + 10 gives 15.
                if (distance <= agent.stoppingDistance + 10 && !EnemyHealthHandler.enemyDead)
                {
                    anim.SetBool("canwalk", false);
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("hit"))
                    {
                        anim.Play("Fire");
                    }
                    else
                    {
                        // While the hit reaction plays, Fire is not started and the gun stays
                        // hidden.
                        gun.SetActive(false);
                    }
                    transform.LookAt(Player.transform.position);
                }
                else if (!EnemyHealthHandler.enemyDead)
                {
                    // Walk is started only if not already playing, so it isn't restarted each
                    // frame.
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

            // Forces idle after the player dies. The gun is hidden only on the frame of switching
            // into idle.
            if (PlayerHealthHandler.playerdead)
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                {
                    anim.Play("idle");
                    gun.SetActive(false);
                }
            }
        }
	}

    public void RoboFireStart()
    {
        // The gun stays visible until RoboFireStop or a hit reaction hides it.
        gun.SetActive(true);
    }

    public void RoboFireStop()
    {
        gun.SetActive(false);
    }
}
