/*
 * Each frame eases this object toward CameraPosition and turns it to face CameraLookAtPosition
 * through iTween update calls with one-second easeInOutBack timing, re-reading both targets every
 * frame.
 */
using UnityEngine;

public class MyCameraScript : MonoBehaviour {
    public Transform CameraPosition;
    public Transform CameraLookAtPosition;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        iTween.MoveUpdate(gameObject, iTween.Hash("position", CameraPosition.transform.position, "time", 1, "easeType", iTween.EaseType.easeInOutBack));
       	iTween.LookUpdate(gameObject,iTween.Hash("looktarget",CameraLookAtPosition.transform.position,"time",1,"easeType", iTween.EaseType.easeInOutBack));
	}
}
