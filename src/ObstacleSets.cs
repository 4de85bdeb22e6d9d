/*
 * Spawns one obstacle set chosen by tutorial progress stored in PlayerPrefs and parents the copy
 * under this object.
 */
using UnityEngine;

public class ObstacleSets : MonoBehaviour {

    public GameObject[] Sets;


    public bool IsTutorialSegment;
	// Use this for initialization
	void Start () {
	    int SetIndex=0;
        if (PlayerPrefs.GetInt("TutorialStatus") == 0)
        {
            SetIndex = 0;
        }
        else if (PlayerPrefs.GetInt("TutorialStatus") == 1 && IsTutorialSegment)
        {
            // Index 0 is skipped here, as it is forced when TutorialStatus is 0; Range's upper
            // bound is exclusive.
            SetIndex = Random.Range(1, Sets.Length);
        }
        else
        {
            SetIndex = Random.Range(0, Sets.Length);
        }
        print(SetIndex);
        GameObject InsObj =(GameObject) Instantiate(Sets[SetIndex], Sets[SetIndex].transform.position, Sets[SetIndex].transform.rotation);
        InsObj.transform.parent = transform;

    }

    // Update is called once per frame
    void Update () {
	
	}
}
