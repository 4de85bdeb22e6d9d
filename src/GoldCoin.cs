/*
 * Pulls the coin toward the player's collider object once a trigger named Sucktioner touches it,
 * while the magnet power finish time is ahead.
 */
using UnityEngine;

public class GoldCoin : MonoBehaviour {

    public bool IsInTheMagneticArea;
    private float DistanceFromPlayer = .001f;
	
	void Update () {

        if (DistanceFromPlayer < 1 && IsInTheMagneticArea && GameModel.getInstance().MagnetPowerFinishTime > Time.time)
        {
            transform.position = Vector3.Lerp(transform.position, GameModel.getInstance().PlayerCollidorObject.transform.position, DistanceFromPlayer);
            // Closer means faster growth: distance 2, deltaTime 0.02 adds 0.055; pulling stops at
            // 1.
            DistanceFromPlayer += Time.deltaTime * 5* (1/Vector3.Distance(transform.position, GameModel.getInstance().PlayerCollidorObject.transform.position)*1.1f);
        }
	}


    void OnTriggerEnter(Collider other)
    {
        
        if (other.gameObject.name == "Sucktioner")
        {
            IsInTheMagneticArea = true;
            
        }
    }
}
