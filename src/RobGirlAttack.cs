/*
 * Damages the player when this trigger touches a Player-tagged collider while the player is alive,
 * playing the player's hit reaction and a sound.
 */
using UnityEngine;

public class RobGirlAttack : MonoBehaviour {

	// Use this for initialization
    private GameObject PlayerHealth;
	void Start () {
        PlayerHealth = GameObject.Find("phealth");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player") && !PlayerHealthHandler.playerdead)
        {
            // Scaled by frame time. For example, 3 at 0.02 s removes 0.06 of the bar.
            PlayerHealth.GetComponent<PlayerHealthHandler>().ReducePlayerHealth(3);
            other.GetComponent<Animator>().Play("hit");
            GetComponent<AudioSource>().Play();
            print("Player Hitted");
        }
    }
}
