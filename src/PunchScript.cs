/*
 * Applies punch damage when this trigger touches an Enemy-tagged collider during a punch window
 * opened by PlayerAnimationHandler.
 */
using UnityEngine;

public class PunchScript : MonoBehaviour {

	// Use this for initialization

    private GameObject EnemyHealthObject;
	void Start () {
        EnemyHealthObject = GameObject.Find("enemyhealth");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Enemy") && PlayerAnimationHandler.PunchOccured)
        {
            // Cleared at once so one punch deals damage only once, even if several enemy colliders
            // enter.
            PlayerAnimationHandler.PunchOccured = false;
            other.gameObject.GetComponent<Animator>().Play("hit");
            EnemyHealthObject.GetComponent<EnemyHealthHandler>().ReduceHealth(5);
            GetComponent<AudioSource>().Play();
            print("Punched");
        }
    }
}
