/// <summary>
/// The directions of the player's swipes
/// </summary>
public enum Direction
{
    NONE, UP, DOWN, LEFT, RIGHT, TAP
}
