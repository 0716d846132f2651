using UnityEngine;

/// <summary>
/// Spins the wheel 8 degrees per frame unless traffic has stopped.
/// </summary>
public class WheelRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (!TrafficController.stopWheelRotation)
        {
            transform.Rotate(new Vector3(8, 0, 0));
        }
	}
}
