/// <summary>
/// Diamond is another name for Gems: both name the one coin resource.
/// </summary>
public enum UnblockCandyResourceType
{
    Gems,
    Hint,
    Diamond = Gems
}
