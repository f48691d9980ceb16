// Replacement for NGUI: EventDelegate, the callback lists of buttons, toggles, popups and tweens.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] Callback mCallback;

    public EventDelegate(Callback call) { mCallback = call; }

    // a callback on a destroyed behaviour is not run, as in NGUI
    void Execute()
    {
        if (mCallback != null && !(mCallback.Target is MonoBehaviour mb && mb == null)) mCallback();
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
            }
            ++i;
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate d in list) if (d != null && d.mCallback != null && d.mCallback.Equals(callback)) return d;
        EventDelegate del = new EventDelegate(callback);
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
