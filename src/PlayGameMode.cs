/// <summary>
/// The game's play states: nine members valued 0 to 8 in order.
/// </summary>
public enum PlayGameMode
{
    Ready,
    Play,
    Pause,
    Resume,
    Reset,
    GameOver,
    ResultWindow,
    GoToMenu,
    OptionMode
}
