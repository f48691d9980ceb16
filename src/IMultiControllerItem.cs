/// <summary>
/// An item of a MultiController. Each method answers one PlayGameMode; OptionMode is sent to
/// INextMapPlay.
/// </summary>
public interface IMultiControllerItem
{
    void IReady();

    void IStart();

    void IPause();

    void IResume();

    void IReset();

    void IGameOver();

    void IResultWindow();

    void IGoToMenu();

    void INextMapPlay();
}
