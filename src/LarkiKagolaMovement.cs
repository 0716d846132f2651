/*
 * Moves a player projectile forward two units every frame. On particle collision it spawns a hit
 * effect five units above whatever it touched and destroys itself. An Enemy-tagged target also
 * plays its hit animation and loses health through the enemyhealth object.
 */
using UnityEngine;

public class LarkiKagolaMovement : MonoBehaviour {

	// Use this for initialization
    private GameObject enemyHealth;
    public GameObject hitEffect;
    void Start()
    {
        // The health object is looked up by name once.
        enemyHealth = GameObject.Find("enemyhealth");
    }

	// Update is called once per frame
	void Update () {
        transform.Translate(Vector3.forward*2);
    }

    void OnParticleCollision(GameObject other)
    {
        print(other.name);
        if (other.CompareTag("Enemy"))
        {
            other.GetComponent<Animator>().Play("hit");
            enemyHealth.GetComponent<EnemyHealthHandler>().ReduceHealth(6);
            Instantiate(hitEffect, new Vector3(other.transform.position.x, other.transform.position.y + 5, other.transform.position.z), Quaternion.identity);
            Destroy(this.gameObject);
        }
        else
        {
           Instantiate(hitEffect, new Vector3(other.transform.position.x, other.transform.position.y + 5, other.transform.position.z), Quaternion.identity);
           Destroy(this.gameObject);
        }
    }
}
