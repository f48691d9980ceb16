public enum GroundItemType
{
    None,
    Decoration,
    FixedObstacle,
    Enemy,
    Bonus
}
