using UnityEngine;
using FluffyUnderware.Curvy;

/// <summary>
/// Walks along a spline and stops at its end.
/// </summary>
public class cowBoyRunningHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<Animator>().Play("Walk");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// At the path end, idles and disables the spline controller so it stops moving.
    /// </summary>
    public void CowBoyPathEndReached()
    {
        GetComponent<Animator>().Play("idle");
        GetComponent<FluffyUnderware.Curvy.Controllers.SplineController>().enabled = false;
    }
}
