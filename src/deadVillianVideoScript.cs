using UnityEngine;

/// <summary>
/// Turns 1 degree per frame around the vertical axis.
/// </summary>
public class deadVillianVideoScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(new Vector3(0, 1, 0));
	}
}
