// Stand-in for the game engine (UnityEngine): plain physics (gravity, box triggers).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public override Bounds bounds
        {
            get
            {
                var s = Vector3.Scale(size, transform.lossyScale);
                // Rotation and a center offset are ignored here, unlike Unity, whose bounds
                // enclose the rotated box.
                return new Bounds(transform.position, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        internal Vector3 velocity = Vector3.zero;
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
    }

    public static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); }

        internal static void Step(float dt)
        {
            foreach (var r in Engine.bodies.ToArray())
            {
                if (r.destroyed || r.isKinematic || !r.gameObject.activeInHierarchy) continue;
                if (r.useGravity) r.velocity += gravity * dt;
                r.transform.position += r.velocity * dt;
            }
            var live = new List<Collider>();
            foreach (var c in Engine.colliders) if (!c.destroyed && c.gameObject.activeInHierarchy) live.Add(c);
            var now = new HashSet<(Collider, Collider)>();
            if (touching.Count == 0 && !live.Exists(c => c.isTrigger)) return;
            var boxes = new Bounds[live.Count];
            for (int i = 0; i < live.Count; i++) boxes[i] = live[i].bounds;
            // Triggers fire without any Rigidbody and only OnTriggerEnter is sent, unlike Unity,
            // which needs a Rigidbody on one side and also sends Stay and Exit.
            for (int i = 0; i < live.Count; i++)
            {
                if (!live[i].isTrigger) continue;
                for (int j = 0; j < live.Count; j++)
                    if (i != j && (j > i || !live[j].isTrigger) && live[i].gameObject != live[j].gameObject && boxes[i].Intersects(boxes[j]))
                        now.Add(Key(live[i], live[j]));
            }
            foreach (var p in now) if (!touching.Contains(p)) Enter(p);
            touching.Clear();
            touching.UnionWith(now);
        }

        static (Collider, Collider) Key(Collider a, Collider b) { return a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a); }

        static void Enter((Collider, Collider) p)
        {
            if (!p.Item1.destroyed) Engine.Send(p.Item1.gameObject, "OnTriggerEnter", p.Item2);
            if (!p.Item2.destroyed) Engine.Send(p.Item2.gameObject, "OnTriggerEnter", p.Item1);
        }
    }
}
