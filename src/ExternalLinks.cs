using UnityEngine;

/// <summary>
/// Links to the pages of the game outside of it
/// </summary>
public class ExternalLinks {

    /// <summary>
    /// The page of the game in the store
    /// </summary>
    public static string RateUsLink = "market://details?id=****";

    /// <summary>
    /// Opens the page of the game in the store, to rate it
    /// </summary>
    public static void GoToRateUSlink()
    {
        Application.OpenURL(RateUsLink);
    }

    /// <summary>
    /// Opens facebook to share the page of the game
    /// </summary>
    public static void GoToFacebookShareLink()
    {
        Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + RateUsLink);
    }
}
