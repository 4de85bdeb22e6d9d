using UnityEngine;

/// <summary>
/// The fence of a cave: when it breaks the run goes on from the destination segment
/// </summary>
public class CaveFense : MonoBehaviour {

    public int DestinationSegmentId;
}
