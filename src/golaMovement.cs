/*
 * Moves an enemy projectile two units forward every frame for at most one second. On particle
 * collision with a Player-tagged collider, it damages the player through the phealth object and
 * spawns an effect five units above. It destroys itself on any collision.
 */
using UnityEngine;

public class golaMovement : MonoBehaviour
{

    // Use this for initialization
    private GameObject PlayerHealth;
    public GameObject golahitEffect;
    void Start()
    {
        PlayerHealth = GameObject.Find("phealth");
        Destroy(gameObject, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * 2);
    }

    void OnParticleCollision(GameObject other)
    {
        print(other.GetComponent<Collider>().gameObject.name);
        if (other.GetComponent<Collider>().gameObject.CompareTag("Player"))
        {

            PlayerHealth.GetComponent<PlayerHealthHandler>().ReducePlayerHealth(5);
            Instantiate(golahitEffect, new Vector3(other.transform.position.x, other.transform.position.y + 5, other.transform.position.z), Quaternion.identity);
           

        }
        Destroy(this.gameObject);
    }
}
