public enum GameMode
{
    SingleMode = 0,
    MultiMode = 1,
    RootMenu
}
