/// <summary>
/// The pause menu actions, one member each, valued 0 to 3.
/// </summary>
public enum PauseMenuAction
{
    Pause,
    Resum,
    GoToMenu,
    Restart
}
