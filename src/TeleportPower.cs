using UnityEngine;

/// <summary>
/// The teleport power: the jet flies the player along its way points
/// </summary>
public class TeleportPower : MonoBehaviour {

    /// <summary>
    /// Only held here; this class does nothing with them itself.
    /// </summary>
    public Transform[] WayPoints;
}
