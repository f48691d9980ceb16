// Replacement for NGUI: UICamera's touch dispatch, driven by the host (tap, press, release, drag, hover) instead of raycasts.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static GameObject hoveredObject;
    public static bool isDragging;
    public static int currentTouchID = -100;

    public static bool IsHighlighted(GameObject go) { return hoveredObject != null && hoveredObject == go; }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        UIButton b = go.GetComponent<UIButton>();
        if (b != null && !b.colliderEnabled) return;
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    public static void Press(GameObject go, bool pressed)
    {
        currentTouchID = -1;
        Notify(go, "OnPress", pressed);
        currentTouchID = -100;
    }

    public static void Click(GameObject go)
    {
        currentTouchID = -1;
        Notify(go, "OnClick", null);
        currentTouchID = -100;
    }

    public static void Tap(GameObject go)
    {
        Press(go, true);
        Press(go, false);
        Click(go);
    }

    public static void Drag(GameObject go, Vector2 delta)
    {
        currentTouchID = -1;
        isDragging = true;
        Notify(go, "OnDragStart", null);
        Notify(go, "OnDrag", delta);
        Notify(go, "OnDragEnd", null);
        isDragging = false;
        currentTouchID = -100;
    }

    public static void Hover(GameObject go, bool isOver)
    {
        if (isOver)
        {
            if (hoveredObject != null && hoveredObject != go) Notify(hoveredObject, "OnHover", false);
            hoveredObject = go;
        }
        else if (hoveredObject == go) hoveredObject = null;
        Notify(go, "OnHover", isOver);
    }
}
