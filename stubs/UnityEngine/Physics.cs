// Stand-in for the game engine (not the engine itself): rigid bodies, box colliders, contacts and
// ray and sphere queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;
        public void AddForce(Vector3 force) { velocity += force / mass * Time.deltaTime; }
    }

    // An axis-aligned box: centre and size in the object's space, scaled by its scale (the host
    // gives a sphere its bounding box).
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb) return rb;
                }
                return null;
            }
        }

        // What a hit or a contact reports as the other object: its body, else the collider's own.
        internal Transform Body { get { Rigidbody rb = attachedRigidbody; return rb ? rb.transform : transform; } }

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 s = transform.lossyScale;
            Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2;
            min = c - half; max = c + half;
        }

        public Vector3 ClosestPointOnBounds(Vector3 p)
        {
            Bounds(out Vector3 min, out Vector3 max);
            return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Transform transform;
        public Rigidbody rigidbody;
        public ContactPoint[] contacts;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider ? collider.Body : null; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        // The pairs touching after the last step, and whether each is a trigger contact.
        static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>(new SamePair());

        internal static void Reset() { ignored.Clear(); touching.Clear(); }

        // For the host: the engine's layer matrix; layers switched off here never touch.
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { ignored.Add((layer1, layer2)); ignored.Add((layer2, layer1)); }
            else { ignored.Remove((layer1, layer2)); ignored.Remove((layer2, layer1)); }
        }

        static bool Collide(Collider a, Collider b) { return !ignored.Contains((a.gameObject.layer, b.gameObject.layer)); }

        // The enabled colliders of active objects in the scene, in creation order.
        static Collider[] Live(int layerMask = ~0)
        {
            return Engine.Objects.Where(o => o.activeSelf && (layerMask & 1 << o.layer) != 0)
                .SelectMany(o => o.components).OfType<Collider>().Where(c => c.enabled).ToArray();
        }

        // One step: gravity, then motion; bodies pushed out of solid colliders that have no body;
        // then Enter/Stay for the pairs touching now and Exit for those that parted. A paused game
        // (timeScale 0) takes no step.
        internal static void Step()
        {
            if (Time.deltaTime <= 0) return;
            foreach (Rigidbody rb in Engine.Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<Rigidbody>().ToArray())
            {
                if (rb.useGravity) rb.velocity += gravity * Time.deltaTime;
                rb.transform.position += rb.velocity * Time.deltaTime;
            }
            Collider[] all = Live();
            Rigidbody[] body = all.Select(c => c.attachedRigidbody).ToArray();
            for (int i = 0; i < all.Length; i++)
                if (body[i] && !all[i].isTrigger)
                    for (int j = 0; j < all.Length; j++)
                        if (!body[j] && !all[j].isTrigger && Collide(all[i], all[j])) PushOut(all[i], all[j], body[i]);
            Vector3[] min = new Vector3[all.Length], max = new Vector3[all.Length];
            for (int i = 0; i < all.Length; i++) all[i].Bounds(out min[i], out max[i]);
            var now = new Dictionary<(Collider, Collider), bool>(new SamePair());
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    if ((!body[i] && !body[j]) || (body[i] && ReferenceEquals(body[i], body[j])) || !Collide(all[i], all[j])) continue;
                    if (Touch(min[i], max[i], min[j], max[j])) now[(all[i], all[j])] = all[i].isTrigger || all[j].isTrigger;
                }
            // Enter and Stay come before Exit, so a trigger moving from one piece of ground to the
            // next is still on the ground after the step (JumpChecker's protectLock).
            Dictionary<(Collider, Collider), bool> before = touching;
            touching = now;
            foreach (var p in now) Message(p.Key, before.ContainsKey(p.Key) ? "Stay" : "Enter", p.Value);
            foreach (var p in before) if (!now.ContainsKey(p.Key)) Message(p.Key, "Exit", p.Value);
        }

        // Moves the body out of the wall along the axis of least overlap, and stops its motion
        // into the wall; friction (the engine's default 0.6) takes 0.6 of the speed stopped off
        // the speed sliding along the wall, so a pushed body resting on the ground comes to rest.
        static void PushOut(Collider c, Collider wall, Rigidbody rb)
        {
            c.Bounds(out Vector3 min, out Vector3 max);
            wall.Bounds(out Vector3 wmin, out Vector3 wmax);
            float best = float.MaxValue;
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                float up = wmax[i] - min[i], down = max[i] - wmin[i];
                if (up <= 0 || down <= 0) return;
                if (Math.Min(up, down) < Math.Abs(best)) { best = up < down ? up : -down; axis = i; }
            }
            Vector3 move = Vector3.zero;
            move[axis] = best;
            rb.transform.position += move;
            Vector3 v = rb.velocity;
            if (v[axis] * move[axis] < 0)
            {
                float stopped = Math.Abs(v[axis]);
                v[axis] = 0;
                float slide = v.magnitude;
                if (slide > 0) v = v * Math.Max(0, slide - 0.6f * stopped) / slide;
            }
            rb.velocity = v;
        }

        // Overlapping or touching boxes.
        static bool Touch(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
        {
            for (int i = 0; i < 3; i++)
                if (amin[i] > bmax[i] + 1e-4f || bmin[i] > amax[i] + 1e-4f) return false;
            return true;
        }

        // The contact point is the middle of the boxes' common part.
        static void Message((Collider, Collider) pair, string phase, bool trigger)
        {
            (Collider a, Collider b) = pair;
            a.Bounds(out Vector3 amin, out Vector3 amax);
            b.Bounds(out Vector3 bmin, out Vector3 bmax);
            Vector3 point = Vector3.zero;
            for (int i = 0; i < 3; i++) point[i] = (Math.Max(amin[i], bmin[i]) + Math.Min(amax[i], bmax[i])) / 2;
            Message(a, b, "On" + (trigger ? "Trigger" : "Collision") + phase, trigger, point);
            Message(b, a, "On" + (trigger ? "Trigger" : "Collision") + phase, trigger, point);
        }

        // To the scripts on the collider's object and on its body's object, each once: the other
        // Collider for a trigger, else a Collision describing the other side.
        static void Message(Collider self, Collider other, string name, bool trigger, Vector3 point)
        {
            object arg = trigger ? other : new Collision
            {
                transform = other.Body, rigidbody = other.attachedRigidbody,
                contacts = new[] { new ContactPoint { point = point } }
            };
            Rigidbody rb = self.attachedRigidbody;
            IEnumerable<Component> parts = self.gameObject.components;
            if (rb) parts = parts.Concat(rb.gameObject.components);
            foreach (MonoBehaviour m in parts.OfType<MonoBehaviour>().Distinct(ReferenceEqualityComparer.Instance).ToArray())
                if (m && m.gameObject && m.gameObject.activeSelf) Engine.Send(m, name, arg);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
            hit = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        // Every collider the ray enters within distance, nearest first (slab test; a ray starting
        // inside a box does not hit it).
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            Vector3 o = ray.origin, d = ray.direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            if (d == Vector3.zero) return hits.ToArray();
            foreach (Collider c in Live(layerMask))
            {
                c.Bounds(out Vector3 min, out Vector3 max);
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(d[i]) < 1e-6f)
                    {
                        if (o[i] < min[i] || o[i] > max[i]) near = float.PositiveInfinity;
                        continue;
                    }
                    float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near >= 0 && near <= distance)
                    hits.Add(new RaycastHit { point = o + d * near, distance = near, collider = c });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        // Every collider whose box comes within radius of the position.
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Live(layerMask).Where(c => Vector3.Distance(c.ClosestPointOnBounds(position), position) <= radius).ToArray();
        }
    }

    // Pairs of colliders by reference (a destroyed collider compares equal to null).
    class SamePair : IEqualityComparer<(Collider, Collider)>
    {
        public bool Equals((Collider, Collider) x, (Collider, Collider) y) { return ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2); }
        public int GetHashCode((Collider, Collider) p) { return p.Item1.GetHashCode() * 31 + p.Item2.GetHashCode(); }
    }
}
