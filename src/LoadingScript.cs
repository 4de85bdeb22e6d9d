/*
 * Animates a TextMesh as Loading followed by up to five dots, adding one dot each second and
 * wrapping back to one.
 */
using UnityEngine;

public class LoadingScript : MonoBehaviour
{

    public TextMesh LoadingText;
    public string LoadingTextTail = string.Empty;
    public float NextDotIncreaseTime;

    void Start()
    {



    }

    // Update is called once per frame
    void Update()
    {
        print("changing" + Time.time);
        if (Time.time > NextDotIncreaseTime)
        {

            LoadingTextTail += ".";
            // A sixth dot is replaced by a single dot.
            if (LoadingTextTail.Length > 5)
            {
                
                LoadingTextTail = ".";
            }
            NextDotIncreaseTime = Time.time + 1;
        }
        LoadingText.text = "Loading"+LoadingTextTail;
        
    }
}
