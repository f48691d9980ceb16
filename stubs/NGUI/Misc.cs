// Replacement for NGUI: NGUITools helpers and the RealTime clock.
using UnityEngine;

public static class NGUITools
{
    // a copy of prefab placed under parent: at its origin, unturned, at scale 1
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        // NGUI's AddChild also gives the copy its parent's layer; this stub keeps the prefab's
        // layer.
        GameObject copy = Object.Instantiate(prefab);
        if (parent == null) return copy;
        Transform t = copy.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        return copy;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        return FindInParents<T>(go.transform);
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        for (Transform t = trans; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }
}

public static class RealTime
{
    public static float time { get { return Time.realtimeSinceStartup; } }
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
