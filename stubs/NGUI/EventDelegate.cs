// Replacement for NGUI: EventDelegate, the callback lists of buttons, toggles, popups and tweens.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    public bool oneShot;

    [SerializeField] Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
        if (call != null && call.Target is MonoBehaviour mb) { target = mb; methodName = call.Method.Name; }
    }

    bool Matches(Callback call)
    {
        if (mCallback != null && mCallback.Equals(call)) return true;
        return call != null && call.Target is MonoBehaviour mb && mb == target && call.Method.Name == methodName;
    }

    public bool Execute()
    {
        if (!string.IsNullOrEmpty(methodName) && (object)target != null)
        {
            if (target == null) return false;
            if (mCallback == null || !ReferenceEquals(mCallback.Target, target))
            {
                MethodInfo m = null;
                for (System.Type t = target.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                if (m == null) { Debug.Log("EventDelegate: no method " + methodName + " on " + target.GetType().Name); return false; }
                mCallback = (Callback)System.Delegate.CreateDelegate(typeof(Callback), target, m);
            }
        }
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                del.Execute();
                if (i >= list.Count) break;
                if (list[i] != del) continue;
                if (del.oneShot) { list.RemoveAt(i); continue; }
            }
            ++i;
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        foreach (EventDelegate d in list) if (d != null && d.Matches(callback)) return d;
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }
}
