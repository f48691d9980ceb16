// Stand-in for the Android share intents (AndroidSocialGate): logs what would be shared.
using UnityEngine;

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message, string subject)
    {
        Debug.Log("AndroidSocialGate.StartShareIntent(" + caption + ", " + message + ", " + subject + ")");
    }

    public static void StartShareIntent(string caption, string message, Texture2D texture, string subject)
    {
        Debug.Log("AndroidSocialGate.StartShareIntent(" + caption + ", " + message + ", image " + texture.width + "x" + texture.height + ", " + subject + ")");
    }
}
