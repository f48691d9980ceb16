// Replacement for NGUI: EventDelegate, the callback lists of buttons, toggles, popups and tweens.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] Callback call;

    EventDelegate(Callback call) { this.call = call; }

    // Calls each callback of the list once, from a copy of it, so a callback may change the list.
    // A callback whose behaviour has been destroyed is left out.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray())
        {
            if (d == null || d.call == null) continue;
            if (d.call.Target is MonoBehaviour owner && owner == null) continue;
            d.call();
        }
    }

    // Adds the callback unless the list holds it already.
    public static void Add(List<EventDelegate> list, Callback callback)
    {
        if (!list.Exists(d => d != null && d.call == callback)) list.Add(new EventDelegate(callback));
    }

    // Makes the callback the list's only one.
    public static void Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        list.Add(new EventDelegate(callback));
    }
}
