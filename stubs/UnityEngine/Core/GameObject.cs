// Stand-in for the game engine (UnityEngine): GameObject.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { DontRequireReceiver }
    public enum Space { World, Self }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_active = true, isTemplate;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            m_name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        internal void Attach(Component c) { c.m_gameObject = this; components.Add(c); }

        public bool activeSelf { get { return m_active; } }
        internal bool ActiveChain { get { var p = transform.parent; return m_active && !destroyed && (p == null || p.gameObject.ActiveChain); } }
        internal bool InScene { get { return !transform.root.gameObject.isTemplate; } }
        public bool activeInHierarchy { get { return ActiveChain && InScene; } }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            m_active = value;
            Engine.SyncTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.Register(c);
            Engine.Sync(this);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default(T); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !ActiveChain) yield break;
            yield return this;
            foreach (var ch in transform.children.ToArray())
                foreach (var g in ch.gameObject.Tree(includeInactive)) yield return g;
        }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray(); }
        public T GetComponentInParent<T>() { for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; } return default(T); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Engine.Send(this, methodName, value);
        }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            foreach (var g in Tree(false).ToList()) Engine.Send(g, methodName, parameter);
        }

        /// <summary>
        /// A path with a leading slash matches nothing here, as its empty first part is compared
        /// with a parent's name, unlike Unity, where a leading slash finds only a root object.
        /// </summary>
        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            foreach (var g in Engine.objects)
            {
                if (g.destroyed || g.m_name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                var t = g.transform;
                int i = parts.Length - 2;
                for (; i >= 0; i--) { t = t.parent; if (t == null || t.gameObject.m_name != parts[i]) break; }
                if (i < 0) return g;
            }
            return null;
        }
        /// <summary>
        /// Any tag string is accepted here and one with no match just gives null, unlike Unity,
        /// which throws a UnityException for a tag not defined in the tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(g => !g.destroyed && g.tag == tag && g.activeInHierarchy); }
    }
}
