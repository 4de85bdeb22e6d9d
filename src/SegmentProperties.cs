using UnityEngine;

public class SegmentProperties : MonoBehaviour {


    public int SegmentNumber;
    public Direction AvailableTurnDirection;
    public Transform TurnActivator;
	
	public Transform PlayerLandingPoint;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
