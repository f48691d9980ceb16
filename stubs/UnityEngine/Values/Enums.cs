// Stand-in for the game engine (UnityEngine): plain enums (KeyCode, SystemLanguage, TextAnchor, TextureFormat).
namespace UnityEngine
{
    public enum KeyCode { Escape = 27, RightArrow = 275, LeftArrow = 276 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
    }

    public enum TextAnchor { UpperCenter }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
}
