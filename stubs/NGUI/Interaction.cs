// Replacement for NGUI: interactive widgets (UIButton, UIToggle, UIPopupList) and layout/scrolling (UIGrid, UIScrollView, UICenterOnChild, SpringPanel).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    protected void OnClick()
    {
        if (current != null || !enabled) return;
        current = this;
        EventDelegate.Execute(onClick);
        current = null;
    }
}

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> list = new List<UIToggle>();
    static UIToggle current;

    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] bool mIsActive;
    bool mStarted;

    public bool value
    {
        get { return mIsActive; }
        set
        {
            if (!mStarted) mIsActive = value;
            else if (group == 0 || value) Set(value);
        }
    }

    protected void OnEnable() { list.Add(this); }
    protected void OnDisable() { list.Remove(this); }

    // the starting value is set again at Start, so its group and onChange hear of it, as in NGUI
    protected void Start()
    {
        if (mStarted) return;
        bool startsActive = mIsActive;
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    protected void OnClick() { if (enabled) value = !value; }

    void Set(bool state)
    {
        if (!mStarted) { mIsActive = state; return; }
        if (mIsActive == state) return;
        if (group != 0 && state)
            foreach (UIToggle t in list.ToArray())
                if (t != this && t.group == group) t.Set(false);
        mIsActive = state;
        if (current == null)
        {
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }
}

public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public bool isLocalized;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] string mSelectedItem;

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            if (value == null || current == this) return;
            UIPopupList before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }

    protected void Start() { if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0) mSelectedItem = items[0]; }
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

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
            Vector3 p = panel.cachedTransform.InverseTransformPoint(t.position);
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

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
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
