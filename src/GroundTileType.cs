public enum GroundTileType
{
    Ground,
    MovingGround_X,
    MovingGround_Y,
    MovingGround_Z,
    FixedObstacle,
    EnemySpawn,
    Empty,
    Background
}
