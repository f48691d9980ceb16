// Replacement for NGUI: interactive widgets (UIButton, UIToggle, UIPopupList) and layout/scrolling (UIGrid, UIScrollView, UICenterOnChild, SpringPanel).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    protected void OnClick() { if (enabled) EventDelegate.Execute(onClick); }
}

// A check box: a tap flips it; every change of its value, by a tap or by a script, is told to onChange.
public class UIToggle : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] bool on;

    public bool value
    {
        get { return on; }
        set
        {
            if (on == value) return;
            on = value;
            EventDelegate.Execute(onChange);
        }
    }

    /// <summary>
    /// This stub has no toggle groups, which NGUI's UIToggle uses to keep a single toggle of a
    /// group on.
    /// </summary>
    protected void OnClick() { if (enabled) value = !value; }
}

// A choice among strings; current is the list whose onChange is being told of a new choice.
public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;
    public bool isLocalized;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] string chosen;

    /// <summary>
    /// NGUI's popup list opens a menu of items when clicked; this stub has no menu, so the value
    /// changes only from script.
    /// </summary>
    public string value
    {
        get { return chosen; }
        set
        {
            if (chosen == value) return;
            chosen = value;
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 100f;
    public float cellHeight = 100f;

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform) list.Add(t);
        return list;
    }

    public void AddChild(Transform trans, bool sort)
    {
        if (trans == null) return;
        trans.parent = transform;
        Reposition();
    }

    protected void Start() { Reposition(); }

    /// <summary>
    /// Unlike NGUI's UIGrid, this stub lays children in one line from the grid's origin, with no
    /// sorting, maxPerLine wrapping or pivot.
    /// </summary>
    public void Reposition()
    {
        int i = 0;
        foreach (Transform t in GetChildList())
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * i, 0f, z) : new Vector3(0f, -cellHeight * i, z);
            ++i;
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }

    public Movement movement = Movement.Horizontal;
    public UICenterOnChild centerOnChild;

    public bool canMoveHorizontally { get { return movement == Movement.Horizontal; } }

    public bool canMoveVertically { get { return movement == Movement.Vertical; } }

    /// <summary>
    /// Unlike NGUI's scroll view, this stub moves its transform by the raw drag delta, with no
    /// momentum, bounds restriction or clip offset.
    /// </summary>
    protected void OnDrag(Vector2 delta)
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
        Vector3 p = transform.localPosition;
        if (canMoveHorizontally) p.x += delta.x;
        if (canMoveVertically) p.y += delta.y;
        transform.localPosition = p;
    }

    protected void OnDragEnd() { if (centerOnChild != null && centerOnChild.enabled) centerOnChild.Recenter(); }
}

public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;

    protected void OnEnable()
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (sv != null) sv.centerOnChild = this;
    }

    public void Recenter()
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null) return;
        Transform best = null;
        float bestDist = float.MaxValue;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf) continue;
            // measured from the visible centre, which stays where the panel's origin sits undragged
            Vector3 p = panel.cachedTransform.InverseTransformPoint(t.position) + panel.cachedTransform.localPosition;
            float d = p.x * p.x + p.y * p.y;
            if (d < bestDist) { bestDist = d; best = t; }
        }
        if (best != null) CenterOn(best);
    }

    public void CenterOn(Transform target)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null || target == null) return;
        Transform pt = panel.cachedTransform;
        Vector3 v = -pt.InverseTransformPoint(target.position);
        UIScrollView sv = panel.GetComponent<UIScrollView>();
        if (sv != null && !sv.canMoveHorizontally) v.x = pt.localPosition.x;
        if (sv != null && !sv.canMoveVertically) v.y = pt.localPosition.y;
        v.z = pt.localPosition.z;
        SpringPanel.Begin(panel.cachedGameObject, v, springStrength);
    }
}

// Eases its object's local position to a target, then switches itself off.
public class SpringPanel : MonoBehaviour
{
    Vector3 target;
    float strength;

    // go's spring (made on the first call) heads for pos
    public static void Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel spring = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
        spring.target = pos;
        spring.strength = strength;
        spring.enabled = true;
    }

    protected void Update()
    {
        Vector3 p = transform.localPosition;
        float t = 1f - (float)System.Math.Exp(-strength * RealTime.deltaTime);
        Vector3 n = p + (target - p) * t;
        if ((target - n).sqrMagnitude < 0.0001f) { n = target; enabled = false; }
        transform.localPosition = n;
    }
}
