// Stand-in for the Unity engine (not the engine): 2D boxes and bodies, their contacts and messages,
// and the 3D body and box that the ball uses. Boxes are axis-aligned; rotation and scale are not applied.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Extent => Vector2.zero;
        internal Vector2 Center => (Vector2)transform.position + offset;

        internal bool Live => enabled && !destroyed && gameObject.inScene && !gameObject.destroyed && gameObject.activeInHierarchy;

        internal Rigidbody2D Body
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        /// <summary>How far the boxes are apart along each axis: at most 0 where they meet.</summary>
        internal Vector2 Gap(Collider2D other)
        {
            var d = Center - other.Center;
            return new Vector2(Math.Abs(d.x) - (Extent.x + other.Extent.x) / 2, Math.Abs(d.y) - (Extent.y + other.Extent.y) / 2);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Extent => size;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
    }

    public struct ContactPoint2D
    {
        public Vector2 normal { get; internal set; }
    }

    public struct ContactFilter2D
    {
        public ContactFilter2D NoFilter() => this;
    }

    public class Collision2D
    {
        private readonly Collider2D self;
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;

        internal Collision2D(Collider2D self, Collider2D other)
        {
            this.self = self;
            collider = other;
        }

        /// <summary>One contact, its normal pointing from the other collider toward this one.</summary>
        public int GetContacts(ContactPoint2D[] contacts)
        {
            var gap = self.Gap(collider);
            var d = self.Center - collider.Center;
            contacts[0].normal = gap.x > gap.y ? new Vector2(Math.Sign(d.x), 0) : new Vector2(0, Math.Sign(d.y));
            return 1;
        }
    }

    public static class Physics2D
    {
        private const float Touch = 1e-4f;
        private static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        private static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore)
            {
                ignoredLayers.Add((layer1, layer2));
                ignoredLayers.Add((layer2, layer1));
            }
            else ignoredLayers.RemoveWhere(p => p == (layer1, layer2) || p == (layer2, layer1));
        }

        public static int OverlapCircle(Vector2 point, float radius, ContactFilter2D contactFilter, Collider2D[] results)
        {
            int count = 0;
            foreach (var c in Colliders())
            {
                if (count == results.Length) break;
                var d = c.Center - point;
                var near = new Vector2(Math.Max(0, Math.Abs(d.x) - c.Extent.x / 2), Math.Max(0, Math.Abs(d.y) - c.Extent.y / 2));
                if (near.x * near.x + near.y * near.y <= radius * radius) results[count++] = c;
            }
            return count;
        }

        internal static void Reset()
        {
            ignoredLayers.Clear();
            contacts.Clear();
        }

        private static List<Collider2D> Colliders()
        {
            var list = new List<Collider2D>();
            foreach (var o in Engine.objects)
                foreach (var c in o.components)
                    if (c is Collider2D col && col.Live) list.Add(col);
            return list;
        }

        /// <summary>True when the two make a pair; isTrigger tells which kind.</summary>
        private static bool Pair(Collider2D a, Collider2D b, out bool isTrigger)
        {
            Rigidbody2D ra = a.Body, rb = b.Body;
            isTrigger = a.isTrigger || b.isTrigger;
            if ((ra != null && ra == rb) || ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer))) return false;
            return isTrigger ? ra != null || rb != null : (ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic);
        }

        internal static void Simulate()
        {
            var all = Colliders();
            foreach (var o in Engine.objects.ToArray())
            {
                var body = o.GetComponent<Rigidbody2D>();
                if (body != null && !body.isKinematic && o.activeInHierarchy && body.velocity != Vector2.zero) Move(body, all);
            }
            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    var gap = all[i].Gap(all[j]);
                    if (gap.x <= Touch && gap.y <= Touch && Pair(all[i], all[j], out var trigger)) now[(all[i], all[j])] = trigger;
                }
            var events = new List<(Collider2D, Collider2D, bool, string)>();
            foreach (var p in now)
                events.Add((p.Key.Item1, p.Key.Item2, p.Value, contacts.ContainsKey(p.Key) ? "Stay" : "Enter"));
            foreach (var p in contacts)
                if (!now.ContainsKey(p.Key) && p.Key.Item1.Live && p.Key.Item2.Live && Pair(p.Key.Item1, p.Key.Item2, out _))
                    events.Add((p.Key.Item1, p.Key.Item2, p.Value, "Exit"));
            contacts = now;
            foreach (var (a, b, trigger, phase) in events)
            {
                if (trigger && phase == "Stay") continue;
                Tell(a, b, trigger, phase);
                Tell(b, a, trigger, phase);
            }
        }

        private static void Tell(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            object arg = trigger ? other : (object)new Collision2D(self, other);
            foreach (var c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour) Engine.Send(c, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", arg);
        }

        /// <summary>Moves a body by velocity x deltaTime, one axis at a time, stopping at contact with a solid collider.</summary>
        private static void Move(Rigidbody2D body, List<Collider2D> all)
        {
            var own = all.FindAll(c => !c.isTrigger && c.Body == body);
            var step = body.velocity * Time.deltaTime;
            for (int axis = 0; axis < 2; axis++)
            {
                float want = axis == 0 ? step.x : step.y, allowed = want;
                if (want == 0) continue;
                foreach (var c in own)
                    foreach (var o in all)
                    {
                        if (o.isTrigger || o.Body == body || !Pair(c, o, out _)) continue;
                        var gap = c.Gap(o);
                        var d = o.Center - c.Center;
                        float across = axis == 0 ? gap.y : gap.x, along = axis == 0 ? gap.x : gap.y, toward = axis == 0 ? d.x : d.y;
                        if (across < -Touch && along >= -Touch && Math.Sign(toward) == Math.Sign(want) && along < Math.Abs(allowed))
                            allowed = Math.Sign(want) * Math.Max(0, along);
                    }
                body.transform.position += axis == 0 ? new Vector3(allowed, 0) : new Vector3(0, allowed);
                if (allowed != want)
                    body.velocity = axis == 0 ? new Vector2(0, body.velocity.y) : new Vector2(body.velocity.x, 0);
            }
        }
    }

    public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public class BoxCollider : Component
    {
        public Vector3 size = Vector3.one;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    internal static class Physics
    {
        private static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        internal static void Simulate()
        {
            var boxes = new List<BoxCollider>();
            foreach (var o in Engine.objects.ToArray())
            {
                if (!o.activeInHierarchy) continue;
                var rb = o.GetComponent<Rigidbody>();
                if (rb != null)
                {
                    var move = rb.velocity * Time.deltaTime;
                    if (rb.constraints == RigidbodyConstraints.FreezePositionZ) move.z = 0;
                    o.transform.position += move;
                }
                var box = o.GetComponent<BoxCollider>();
                if (box != null) boxes.Add(box);
            }
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    var d = a.transform.position - b.transform.position;
                    var reach = (a.size + b.size) / 2;
                    if ((a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null)
                        || Math.Abs(d.x) > reach.x || Math.Abs(d.y) > reach.y || Math.Abs(d.z) > reach.z) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (var c in a.gameObject.components.ToArray()) Engine.Send(c, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                    foreach (var c in b.gameObject.components.ToArray()) Engine.Send(c, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                }
            touching = now;
        }
    }
}
