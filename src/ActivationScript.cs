using UnityEngine;

/// <summary>
/// Shared flag: enemies stay idle until the laser first hits one.
/// </summary>
public class ActivationScript : MonoBehaviour {

    public static bool isActivated;
}
