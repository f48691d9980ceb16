using System;

/// <summary>
/// Holds the current skin. Setting curSkintype to another skin raises OnChangeSkinType.
/// </summary>
public static class SkinManager
{
    public enum SkinType
    {
        Default,
        Winter
    }

    public static Action<SkinType> OnChangeSkinType = (SkinType s) => { };

    static SkinType _curSkintype;
    public static SkinType curSkintype
    {
        get { return _curSkintype; }
        set
        {
            if (_curSkintype == value)
                return;

            _curSkintype = value;
            OnChangeSkinType(value);
        }
    }
}
