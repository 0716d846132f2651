using UnityEngine;

/// <summary>
/// Third-person camera: keeps the offset it starts with from the player, eased while useSmooth is
/// on and at once while it is off.
/// </summary>
public class TPCamera : MonoBehaviour {

    public bool useSmooth = true;
    private GameObject Player;
    private Vector3 offset;
	// Use this for initialization
	void Start () {
        Player = GameObject.FindGameObjectWithTag("Player");
        offset = transform.position - Player.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 target = Player.transform.position + offset;
        if (useSmooth)
        {
            // Covers a fifth of the way each 1/60 s frame.
            transform.position = Vector3.Lerp(transform.position, target, 12 * Time.deltaTime);
        }
        else
        {
            transform.position = target;
        }
	}
}
