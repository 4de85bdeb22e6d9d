/*
 * Passes each trigger collider this body enters to the game model's PlayerCollided.
 */
using UnityEngine;

public class PlayerBodySense : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        
        GameModel.getInstance().PlayerCollided(other);
    }
	void OnCollisionEnter(Collision other) {
    }
}
