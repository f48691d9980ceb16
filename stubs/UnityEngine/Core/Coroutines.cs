// Stand-in for the game engine (UnityEngine): coroutines, yield instructions and Invoke scheduling.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction { internal bool done; }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal bool done, eof;
        internal int readyFrame;
        internal double until = -1;
        internal AsyncOperation op;
        internal Coroutine waitCo, waiter;

        internal void Resume()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Engine.Report(e); more = false; }
            if (done) return;
            if (!more) { Finish(); return; }
            object y = routine.Current;
            eof = false; until = -1; op = null; waitCo = null;
            readyFrame = Time.frameCount + 1;
            if (y is WaitForSeconds w) until = Time.timeD + w.seconds;
            else if (y is WaitForEndOfFrame) eof = true;
            else if (y is AsyncOperation a) op = a;
            else if (y is Coroutine c) { if (!c.done) { waitCo = c; c.waiter = this; } }
            else if (y is IEnumerator e)
            {
                var child = new Coroutine { owner = owner, routine = e, waiter = this };
                waitCo = child;
                Sched.all.Add(child);
                child.Resume();
            }
        }

        internal void Finish()
        {
            done = true;
            Sched.all.Remove(this);
            var w = waiter;
            if (w != null && !w.done && w.waitCo == this) { w.waitCo = null; w.Resume(); }
        }
    }

    static class Sched
    {
        internal static readonly List<Coroutine> all = new List<Coroutine>();
        internal class Inv { public MonoBehaviour owner; public string method; public double at; public float rate; public int readyFrame; }
        internal static readonly List<Inv> invokes = new List<Inv>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                // An inactive or destroyed owner gets a warning here, where Unity logs an error
                // for a coroutine started on an inactive object.
                Debug.LogWarning("StartCoroutine: '" + owner.name + "' is not active, nothing started");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, method = method };
            all.Add(c);
            c.Resume();
            return c;
        }

        internal static void Stop(Predicate<Coroutine> p)
        {
            for (int i = all.Count - 1; i >= 0; i--) if (p(all[i])) { all[i].done = true; all.RemoveAt(i); }
        }

        internal static void StepCoroutines(bool endOfFrame)
        {
            foreach (var c in all.ToArray())
            {
                if (c.done || c.waitCo != null || c.eof != endOfFrame) continue;
                if (!endOfFrame && (Time.frameCount < c.readyFrame || (c.until >= 0 && Time.timeD < c.until - 1e-6) || (c.op != null && !c.op.done))) continue;
                c.Resume();
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new Inv { owner = owner, method = method, at = Time.timeD + time, rate = rate, readyFrame = Time.frameCount + 1 });
        }

        internal static void StepInvokes()
        {
            if (invokes.Count == 0) return;
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.frameCount < i.readyFrame || Time.timeD < i.at - 1e-6) continue;
                if (i.rate > 0) { i.at += i.rate; } else invokes.Remove(i);
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                Messages.Call(i.owner, i.method, null, true);
            }
        }
    }
}
