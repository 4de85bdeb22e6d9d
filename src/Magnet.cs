using UnityEngine;

public class Magnet : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other) {

        if (other.gameObject.name == "Collidors")
        {
            GameModel.getInstance().MagicHit.audio.Play();
            GameModel.getInstance().MagnetContinuousMusic.audio.Play();
            Destroy(gameObject);
        }
        
    }
}
