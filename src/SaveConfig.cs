/*
 * Builds save keys from configured affixes and looks up tag names stored in the configured file
 * through ES2.
 */
using UnityEngine;




using SA.Common.Pattern;

public class SaveConfig : Singleton<SaveConfig>
{
    public string fileName;
    public string pass;

    public string param;
    public string param2;

    /// <summary>
    /// Parts join as fileName, param2, tag, param, pass; e.g. "a","b","c","d","e" gives "abcde".
    /// </summary>
    public string MakeTagDefaultFileName_DefaultPass (string tag)
    {
        return string.Format("{0}{1}{2}{3}{4}", fileName, param2, tag, param, pass);
    }
    public string MakeTag_DefaultPass(string fileName, string tag)
    {
        // Same layout, but the fileName argument hides the field.
        return string.Format("{0}{1}{2}{3}{4}", fileName, param2, tag, param, pass);
    }
    public string[] GetTags()
    {
        return ES2.GetTags(fileName);
    }
    public bool ExistsTag(string tag)
    {
        string[] tags = ES2.GetTags(fileName);

        for (int i = 0; i < tags.Length; i++)
        {
            if (tags[i] == tag)
                return true;
        }

        return false;
    }

}//CLASS
