// Stand-in for the Android native message box (AndroidMessage): logs it.
using UnityEngine;

public class AndroidMessage
{
    public static AndroidMessage Create(string title, string message)
    {
        Debug.Log("AndroidMessage.Create(" + title + ", " + message + ")");
        return new AndroidMessage();
    }
}
