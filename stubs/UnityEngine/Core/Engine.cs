// Stand-in for the game engine (UnityEngine): object lifecycle, messages and the frame loop internals.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static int suspend;

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Host.Exceptions.Add(e);
            Console.Error.WriteLine(e);
            // Unlike Unity, which logs an exception thrown by a script callback with its stack
            // trace through Debug.LogException, this keeps it in Host.Exceptions, writes it to
            // standard error and logs only its type name and message.
            Debug.LogError(e.GetType().Name + ": " + e.Message);
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour m) behaviours.Add(m);
            else if (c is Collider col) colliders.Add(col);
            else if (c is Rigidbody r) bodies.Add(r);
        }

        internal static void SyncTree(GameObject g)
        {
            if (suspend > 0 || g.destroyed) return;
            Sync(g);
            foreach (var c in g.transform.children.ToArray()) SyncTree(c.gameObject);
        }

        internal static void SyncAll()
        {
            foreach (var g in objects.ToArray()) if (g.transform.m_parent == null) SyncTree(g);
        }

        internal static void Sync(GameObject g)
        {
            if (suspend > 0 || g.destroyed) return;
            foreach (var c in g.components.ToArray())
            {
                if (c.destroyed) continue;
                bool on = g.activeInHierarchy;
                var mb = c as MonoBehaviour;
                if (on && !c.awoken)
                {
                    c.awoken = true;
                    if (mb != null) Messages.Run(mb, Messages.Info(mb).Awake);
                    on = g.activeInHierarchy && !c.destroyed;
                }
                bool want = on && (!(c is Behaviour b) || b.m_enabled);
                if (want && !c.onState)
                {
                    c.onState = true;
                    if (mb != null)
                    {
                        if (!mb.started) pendingStart.Add(mb);
                        Messages.Run(mb, Messages.Info(mb).OnEnable);
                    }
                }
                else if (!want && c.onState)
                {
                    c.onState = false;
                    if (mb != null) Messages.Run(mb, Messages.Info(mb).OnDisable);
                }
                if (!on && mb != null && Sched.all.Count > 0) Sched.Stop(k => k.owner == mb);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (o is GameObject g)
            {
                var tree = g.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
                foreach (var x in tree) foreach (var c in x.components.ToArray()) Disable(c);
                foreach (var x in tree) foreach (var c in x.components.ToArray()) Kill(c);
                foreach (var x in tree) { x.destroyed = true; objects.Remove(x); }
                g.transform.SetParentRaw(null);
            }
            else if (o is Transform) Debug.LogError("Destroy: a Transform goes only with its GameObject");
            else if (o is Component c)
            {
                Disable(c);
                Kill(c);
                c.m_gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Disable(Component c)
        {
            if (!c.onState || c.destroyed) return;
            c.onState = false;
            if (c is MonoBehaviour mb) Messages.Run(mb, Messages.Info(mb).OnDisable);
        }

        static void Kill(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (c.awoken) Messages.Run(mb, Messages.Info(mb).OnDestroy);
                behaviours.Remove(mb);
                Sched.Stop(k => k.owner == mb);
                Sched.invokes.RemoveAll(i => i.owner == mb);
            }
            else if (c is Collider col) colliders.Remove(col);
            else if (c is Rigidbody r) bodies.Remove(r);
            c.destroyed = true;
        }

        internal static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                var list = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (var mb in list)
                {
                    if (mb.destroyed || mb.started || !mb.onState) continue;
                    mb.started = true;
                    var info = Messages.Info(mb);
                    mb.updateFn = Messages.Bind(mb, info.Update);
                    mb.lateFn = Messages.Bind(mb, info.LateUpdate);
                    mb.fixedFn = Messages.Bind(mb, info.FixedUpdate);
                    Messages.Run(mb, info.Start);
                }
            }
        }

        static MonoBehaviour[] buf = new MonoBehaviour[64];
        internal static void CallAll(int which)
        {
            int n = behaviours.Count;
            if (buf.Length < n) buf = new MonoBehaviour[n * 2];
            behaviours.CopyTo(buf);
            for (int i = 0; i < n; i++)
            {
                var mb = buf[i];
                buf[i] = null;
                if (mb.destroyed || !mb.onState || !mb.started) continue;
                var f = which == 0 ? mb.fixedFn : which == 1 ? mb.updateFn : mb.lateFn;
                if (f == null) continue;
                try { f(); } catch (Exception e) { Report(e); }
            }
        }

        internal static void ProcessDestroyQueue()
        {
            if (destroyQueue.Count == 0) return;
            var due = destroyQueue.Where(p => Time.timeD >= p.Value - 1e-6).ToList();
            destroyQueue.RemoveAll(p => Time.timeD >= p.Value - 1e-6);
            foreach (var p in due) DestroyNow(p.Key);
        }

        internal static void Send(string message, object arg)
        {
            foreach (var g in objects.ToArray()) if (!g.destroyed && g.activeInHierarchy) Send(g, message, arg);
        }

        internal static bool Send(GameObject g, string message, object arg)
        {
            if (!g.activeInHierarchy) return false;
            bool any = false;
            foreach (var c in g.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                var m = Messages.Find(mb.GetType(), message, arg);
                if (m == null) continue;
                any = true;
                var r = Messages.Invoke(mb, m, arg);
                if (r is IEnumerator e && !mb.destroyed) Sched.Start(mb, e, null);
            }
            return any;
        }
    }

    static class Messages
    {
        internal class TypeMsgs { public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy; }
        static readonly Dictionary<Type, TypeMsgs> infos = new Dictionary<Type, TypeMsgs>();
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static MethodInfo[] All(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var r)) return r;
            r = new MethodInfo[0];
            for (var t = type; t != null && t.Assembly != engine; t = t.BaseType)
            {
                var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition).ToArray();
                if (ms.Length > 0) { r = ms; break; }
            }
            return cache[(type, name)] = r;
        }

        internal static MethodInfo Find(Type type, string name, object arg)
        {
            var ms = All(type, name);
            if (ms.Length == 0) return null;
            if (arg != null)
                foreach (var m in ms) { var p = m.GetParameters(); if (p.Length == 1 && p[0].ParameterType.IsInstanceOfType(arg)) return m; }
            foreach (var m in ms) if (m.GetParameters().Length == 0) return m;
            return ms[0];
        }

        internal static TypeMsgs Info(MonoBehaviour mb)
        {
            var t = mb.GetType();
            if (infos.TryGetValue(t, out var i)) return i;
            MethodInfo F(string n) { return All(t, n).FirstOrDefault(m => m.GetParameters().Length == 0); }
            return infos[t] = new TypeMsgs
            {
                Awake = F("Awake"), OnEnable = F("OnEnable"), Start = F("Start"), Update = F("Update"),
                LateUpdate = F("LateUpdate"), FixedUpdate = F("FixedUpdate"), OnDisable = F("OnDisable"), OnDestroy = F("OnDestroy")
            };
        }

        internal static Action Bind(MonoBehaviour mb, MethodInfo m)
        {
            if (m == null) return null;
            if (m.ReturnType == typeof(void)) return (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
            return () => Invoke(mb, m, null);
        }

        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object arg)
        {
            try
            {
                var ps = m.GetParameters();
                object[] args = null;
                // A missing argument for a one-parameter method becomes null or the parameter
                // type's default value, whereas Unity's SendMessage refuses to call such a method
                // and logs an error.
                if (ps.Length == 1) args = new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
                return m.Invoke(mb, args);
            }
            catch (Exception e) { Engine.Report(e); return null; }
        }

        internal static void Run(MonoBehaviour mb, MethodInfo m)
        {
            if (m == null) return;
            if (Invoke(mb, m, null) is IEnumerator e && !mb.destroyed) Sched.Start(mb, e, null);
        }

        internal static object Call(MonoBehaviour mb, string name, object arg, bool logMissing)
        {
            var m = Find(mb.GetType(), name, arg);
            if (m == null)
            {
                if (logMissing) Debug.LogError("Invoke: " + mb.GetType().Name + " has no method " + name);
                return null;
            }
            return Invoke(mb, m, arg);
        }
    }
}
