/// <summary>
/// Down is the direction MultigameManager sends when the local player dies.
/// </summary>
public enum MyCharacterDirection
{
    Left,
    Right,
    Up,
    Down
}
