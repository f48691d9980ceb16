/// <summary>
/// Each name is the name of a PoolManager pool.
/// </summary>
public enum MyPoolList
{
    Default,
    Effects
}
