using UnityEngine;

/// <summary>
/// Called at the end of the spline path; restarts walking at speed 3.
/// </summary>
public class civilaian1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnEndReachedFunction()
    {
        GetComponent<Animator>().Play("Walk");
        GetComponent<FluffyUnderware.Curvy.Controllers.SplineController>().Speed = 3;
    }
}
