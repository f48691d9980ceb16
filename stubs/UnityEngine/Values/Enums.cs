// Stand-in for the game engine (UnityEngine): plain enums (KeyCode, SystemLanguage, TextAnchor, TextureFormat).
namespace UnityEngine
{
    public enum KeyCode { Escape, RightArrow, LeftArrow }

    // the device languages that the scripts tell apart (the localization table's languages)
    public enum SystemLanguage { English, Korean, Chinese, German, Japanese, Russian, French }

    public enum TextAnchor { UpperCenter }

    public enum TextureFormat { RGB24 }
}
