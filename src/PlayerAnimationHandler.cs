/*
 * Handles the player's attacks and flight. Each frame it fires a 500-unit ray from the RayEmitter
 * object while F is held, or while the fire button is down with stamina left. A hit damages and
 * wakes the enemy. Stamina drains while firing and refills otherwise. Kick and Punch play
 * animations and raise static flags for a short window, which hit scripts such as PunchScript
 * read. FlyFunction toggles flight, gravity and the camera's parent, and Up and NoUp drive
 * climbing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class PlayerAnimationHandler : MonoBehaviour {

    public GameObject hitParticles;
    public GameObject EnemyHealthObject;
    public Image StaminaImage;

    private GameObject raycastpos;
    private LineRenderer laserLine;
    private GameObject Player;
    private Animator anim;
    public static bool kickOccured, PunchOccured,shouldFire;
    private bool goUp;
    private bool flyvar;
    private bool called;
    public GameObject myCamera;
	// Use this for initialization
	void Start () {
        // Static flags survive scene loads, so each one is reset when the level starts.
        ActivationScript.isActivated = false;
        kickOccured = false;
        PunchOccured = false;
        shouldFire = false;
        Player = GameObject.FindGameObjectWithTag("Player");
        raycastpos = GameObject.FindGameObjectWithTag("RayEmitter");
        anim = Player.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.F) || (shouldFire && StaminaImage.fillAmount > 0 && !PlayerHealthHandler.playerdead))
        {
            // Drains 0.1 per second, so a full bar lasts ten seconds of firing.
            StaminaImage.fillAmount -= 0.1f * Time.deltaTime;
            print("this function is calling");
            
            RaycastHit hit;

            if (Physics.Raycast(raycastpos.transform.position, raycastpos.transform.forward, out hit, 500))
            {
               
                // The emitter's first child is shown while the ray hits something and hidden when
                // firing stops.
                raycastpos.transform.GetChild(0).gameObject.SetActive(true);
                if (hit.collider.CompareTag("Enemy"))
                {
                    // The first hit wakes the enemies, whose handlers wait for isActivated.
                    ActivationScript.isActivated = true;
                    hit.collider.GetComponent<Animator>().Play("hit");
                    Instantiate(hitParticles, hit.point, Quaternion.identity);

                    // Applied every frame of contact. After deltaTime scaling it removes 0.05 of
                    // the bar per second, so about twenty seconds of steady hits empties it.
                    EnemyHealthObject.GetComponent<EnemyHealthHandler>().ReduceHealth(0.05f);
                    print("Enemy is hitting");

                }
            }
        }
        else
        {
            raycastpos.transform.GetChild(0).gameObject.SetActive(false);
        }

        if(!shouldFire)
        {
            StaminaImage.fillAmount += 0.1f * Time.deltaTime;
        }

        if (goUp)
        {
            // Climbs three units per frame while below 65, so it can overshoot. For example, from
            // 63 it ends at 66.
            if (Player.transform.position.y < 65)
            {
                Player.transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y + 3, Player.transform.position.z);
            }
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            Punch();
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            Kick();
        }
    }

    public void FlyFunction()
    {
        called = true;
        flyvar = !flyvar;
        if (flyvar)
        {
            myCamera.GetComponent<TPCamera>().useSmooth = false;
            myCamera.transform.parent = Player.transform;
        }
        else
        {
            myCamera.transform.parent = null;
            myCamera.GetComponent<TPCamera>().useSmooth = true;
        }
        // Physics.gravity is global, so flight lowers it for every rigidbody. Landing sets a much
        // stronger pull so the player drops quickly.
        Physics.gravity = new Vector3(0f, -5f, 0f);
        anim.SetBool("fly", flyvar);

        // called was just set true, so this runs whenever flight is turned off.
        if (!anim.GetBool("fly") && called)
        {
            Physics.gravity = new Vector3(0f, -200f, 0f);
            anim.Play("Falling");
            called = false;
        }
    }
    public void Kick()
    {
        if(!PlayerHealthHandler.playerdead)
        {
            anim.Play("Kick");
            kickOccured = true;

            // The flags stay true for 1.2 seconds, so a collider touching the enemy during the
            // swing can register the hit.
            Invoke("FalseEverything", 1.2f);
        }
    }
    public void Punch()
    {
        if(!PlayerHealthHandler.playerdead)
        {
            anim.Play("Punch");
            PunchOccured = true;

            Invoke("FalseEverything", 1.2f);
        }
    }
    public void Up()
    {
        if(!PlayerHealthHandler.playerdead && anim.GetBool("fly"))
        {
            goUp = true;
        }
    }
    public void NoUp()
    {
        
            goUp = false;
      
    }
    public void Fire()
    {
        if(!PlayerHealthHandler.playerdead)
        { 
           anim.Play("Fire");
           shouldFire = true;
        } 
    }
    public void NoFire()
    {
    
            anim.Play("FireFalse");
            shouldFire = false;
            raycastpos.transform.GetChild(0).gameObject.SetActive(false);     
    }
  
    private void FalseEverything()
    {
        kickOccured = false;
        PunchOccured = false;
    }

    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.superhero_game");
    }
}
