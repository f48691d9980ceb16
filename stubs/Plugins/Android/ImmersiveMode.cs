// Stand-in for the Android immersive (full-screen) mode switch: logs it.
using SA.Common.Pattern;
using UnityEngine;

public class ImmersiveMode : Singleton<ImmersiveMode>
{
    public void EnableImmersiveMode() { Debug.Log("ImmersiveMode.EnableImmersiveMode()"); }
}
