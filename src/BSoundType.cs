/// <summary>
/// Each name is the name of a MasterAudio playlist.
/// </summary>
public enum BSoundType
{
    Background
}
