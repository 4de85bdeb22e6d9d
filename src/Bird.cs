using UnityEngine;

/// <summary>
/// The bird which carries the player
/// </summary>
public class Bird : MonoBehaviour {

    /// <summary>
    /// Called by the tween of the bird when it has reached the player's hand: the player flies with it
    /// </summary>
    void BirdReachedMe()
    {
        GameModel.getInstance().flyingWithBird = true;
    }
}
