// Stand-in for the game engine (UnityEngine): Instantiate (hierarchy clone with serialized-field copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root;
            Engine.suspend++;
            try
            {
                root = CloneGO(src, map);
                root.m_name = src.m_name + "(Clone)";
                foreach (var p in new List<KeyValuePair<Object, Object>>(map))
                    if (p.Key is Component c && !(c is Transform)) CopyFields(c, p.Value, c.GetType(), map, 0);
                if (src.transform.m_parent != null) { root.transform.localPosition = src.transform.position; root.transform.localRotation = src.transform.rotation; }
                if (pos.HasValue) { root.transform.position = pos.Value; root.transform.rotation = rot.Value; }
            }
            finally { Engine.suspend--; }
            Engine.SyncTree(root);
            return original is GameObject ? root : map[original];
        }

        static GameObject CloneGO(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.m_name) { m_active = src.m_active, tag = src.tag };
            map[src] = g;
            map[src.transform] = g.transform;
            var st = src.transform;
            g.transform.localPosition = st.localPosition; g.transform.localRotation = st.localRotation; g.transform.localScale = st.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var d = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)d).m_enabled = b.m_enabled;
                g.Attach(d);
                Engine.Register(d);
                map[c] = d;
            }
            foreach (var ch in st.children) CloneGO(ch.gameObject, map).transform.SetParentRaw(g.transform);
            return g;
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool builtin = t.Assembly == engine;
                foreach (var f in t.GetFields(Fields))
                {
                    if (!builtin && (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)))) continue;
                    if (Copy(f.GetValue(src), builtin, map, depth, out var v)) f.SetValue(dst, v);
                }
            }
        }

        static bool UserSerializable(Type t)
        {
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.Assembly != typeof(object).Assembly && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        static bool Copy(object v, bool all, Dictionary<Object, Object> map, int depth, out object r)
        {
            r = v;
            // Value types are copied whole, private and non-serialized fields of a struct
            // included, while Unity copies only the serialized fields of a struct.
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (v is Object o) { if (map.TryGetValue(o, out var m)) r = m; return true; }
            // Delegate fields are carried over, with targets inside the copied hierarchy remapped
            // to their copies, while Unity does not serialize plain C# delegates and so leaves
            // them out of the clone.
            if (v is Delegate d) { r = Remap(d, map); return true; }
            var type = v.GetType();
            if (v is Array a)
            {
                var na = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { var e = a.GetValue(i); na.SetValue(Copy(e, all, map, depth + 1, out var x) ? x : e, i); }
                r = na;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (var e in (IList)v) nl.Add(Copy(e, all, map, depth + 1, out var x) ? x : e);
                r = nl;
                return true;
            }
            if (UserSerializable(type) && depth < 8)
            {
                r = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(v, r, type, map, depth + 1);
                return true;
            }
            return all;
        }

        static Delegate Remap(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate r = null;
            foreach (var inv in d.GetInvocationList())
            {
                var target = inv.Target;
                if (target is Object o && map.TryGetValue(o, out var m)) target = m;
                else if (target != null && target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false))
                {
                    target = memberwise.Invoke(target, null);
                    foreach (var f in target.GetType().GetFields(Fields))
                        if (f.GetValue(target) is Object fo && map.TryGetValue(fo, out var fm)) f.SetValue(target, fm);
                }
                var nd = ReferenceEquals(target, inv.Target) ? inv : Delegate.CreateDelegate(inv.GetType(), target, inv.Method);
                r = Delegate.Combine(r, nd);
            }
            return r;
        }
    }
}
