/// <summary>
/// Each name is the name of a MasterAudio sound group.
/// </summary>
public enum SEffectType
{
    Click_1,
    Click_2,
    Whoosh,
    Hint,
    Coin,
    Water,
    Jumping,
    Falling,
    MissionFail,
    Timeup,
    Clear,
    ChangeCurve
}
