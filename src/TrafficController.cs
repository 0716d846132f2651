using UnityEngine;

/// <summary>
/// Shared flag: the city's wheels stop spinning while traffic is stopped.
/// </summary>
public class TrafficController : MonoBehaviour {

    public static bool stopWheelRotation;
}
