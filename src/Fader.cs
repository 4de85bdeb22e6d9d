using UnityEngine;

/// <summary>
/// Darkens the view when the player fails and clears it when the game starts
/// </summary>
public class Fader : MonoBehaviour {

    //Unique instance, to ensure that no other game object 
    //can play with this script
    private static Fader uniqueInstance;
    /// <summary>
    /// How dark the view is, from 0 (clear) to 1 (dark)
    /// </summary>
    public float Darkness;

    /// <summary>
    /// Singleton of the fader
    /// </summary>
    public static Fader getInstance()
    {
        // The bool test is Unity's, so a Fader that was destroyed counts as missing and the next
        // call finds or makes another.
        if (!uniqueInstance)
        {
            uniqueInstance = FindObjectOfType(typeof(Fader)) as Fader;
            if (!uniqueInstance)
            {
                GameObject container = new GameObject();
                container.name = "Fader";
                uniqueInstance = container.AddComponent(typeof(Fader)) as Fader;
            }
        }
        return uniqueInstance;
    }

    /// <summary>
    /// Darkens the view
    /// </summary>
    public void FadeIn()
    {
        FadeTo(1);
    }

    /// <summary>
    /// Clears the view
    /// </summary>
    public void FadeOut()
    {
        FadeTo(0);
    }

    void FadeTo(float darkness)
    {
        // Stops any fade under way, so two tweens never write Darkness at once. Each fade starts
        // from the present Darkness and takes 0.5 s, e.g. from 0.5 to 0.
        iTween.StopByName("Fading");
        iTween.ValueTo(gameObject, iTween.Hash("name", "Fading", "from", Darkness, "to", darkness, "time", .5f, "easetype", iTween.EaseType.linear, "onupdate", "UpdateDarkness"));
    }

    /// <summary>
    /// This method is called from tween to update the darkness
    /// </summary>
    void UpdateDarkness(float darkness)
    {
        Darkness = darkness;
    }

    /// <summary>
    /// Drawn before the screens of the game, which stay readable above it
    /// </summary>
    void OnGUI()
    {
        if (Darkness > 0)
        {
            GUI.color = new Color(1, 1, 1, Darkness);
            GUI.Box(new Rect(0, 0, GUIModel.originalWidth, GUIModel.originalHeight), string.Empty, "BlackBox");
            // Restores white so later GUI drawn this frame is not faded too.
            GUI.color = Color.white;
        }
    }
}
