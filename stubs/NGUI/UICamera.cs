// Replacement for NGUI: UICamera's touch dispatch, driven by the host (tap, press, release, drag) instead of raycasts.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    // a touch screen hovers nothing
    public static bool IsHighlighted(GameObject go) { return false; }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    public static void Press(GameObject go, bool pressed)
    {
        Notify(go, "OnPress", pressed);
    }

    public static void Tap(GameObject go)
    {
        Press(go, true);
        Press(go, false);
        Notify(go, "OnClick", null);
    }

    public static void Drag(GameObject go, Vector2 delta)
    {
        Notify(go, "OnDragStart", null);
        Notify(go, "OnDrag", delta);
        Notify(go, "OnDragEnd", null);
    }
}
