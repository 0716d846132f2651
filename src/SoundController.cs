using UnityEngine;

/// <summary>
/// Switches the camera's audio to the enemy clip once, the first time enemies activate.
/// </summary>
public class SoundController : MonoBehaviour {

    public GameObject camera;
    public AudioClip enemySound;
    bool playing;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(ActivationScript.isActivated && !playing)
        {
            playing = true;
            camera.GetComponent<AudioSource>().clip = enemySound;
            camera.GetComponent<AudioSource>().Play();
        }
	}
}
