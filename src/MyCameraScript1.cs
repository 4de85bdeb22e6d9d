/*
 * Eases this object's local x toward the player graphics' local x, keeping its own y and z.
 */
using UnityEngine;

public class MyCameraScript1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {
        // Following is skipped while rotating or after the player died.
        if (!GameModel.getInstance().I_m_Rotating && GameModel.getInstance().CurrentState != PlAYER_STATE.DIED)
        {
            iTween.MoveUpdate(gameObject, iTween.Hash("position", new Vector3(GameModel.getInstance().PlayerGraphics.transform.localPosition.x,  transform.localPosition.y, transform.localPosition.z), "time", 1, "easeType", iTween.EaseType.easeInOutBack,"islocal",true));
        }	
	}
}
