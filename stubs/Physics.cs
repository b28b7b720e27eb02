// Stand-in for the Unity engine's physics (Rigidbody, Collider, Physics, LayerMask): not the engine,
// only the members that src/, the start and the tests call. Colliders are axis-aligned boxes, and
// there is no collision response: only trigger messages and queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
    }

    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        /// <summary>
        /// The box ignores the transform's rotation and scale, unlike Unity's BoxCollider, which
        /// turns and scales with its object.
        /// </summary>
        internal Vector3 min => transform.position + center - size / 2;
        internal Vector3 max => transform.position + center + size / 2;
    }

    public struct LayerMask
    {
        private static readonly string[] layers = { "Default", "Wall" };
        private int mask;

        public static implicit operator int(LayerMask layerMask) => layerMask.mask;
        public static implicit operator LayerMask(int mask) => new LayerMask { mask = mask };

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);

        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(l => l >= 0).Sum(l => 1 << l);
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Here the value is fixed, while Unity's Physics.gravity has this as its default but can
        /// be set.
        /// </summary>
        public static Vector3 gravity => new Vector3(0, -9.81f, 0);

        private static List<Collider> Colliders() =>
            Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Collider>()).ToList();

        // Every live collider the sphere touches, triggers included.
        public static Collider[] OverlapSphere(Vector3 position, float radius) => Colliders().Where(c =>
        {
            Vector3 min = c.min, max = c.max;
            Vector3 closest = new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
            return Vector3.Distance(closest, position) <= radius;
        }).ToArray();

        // Whether a collider on a layer of the mask lies on the ray within maxDistance; one that holds
        // the origin is not hit, as in the engine.
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 d = direction.normalized;
            foreach (Collider c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                if (Slab(origin.x, d.x, c.min.x, c.max.x, ref enter, ref exit) &&
                    Slab(origin.y, d.y, c.min.y, c.max.y, ref enter, ref exit) &&
                    Slab(origin.z, d.z, c.min.z, c.max.z, ref enter, ref exit) &&
                    0 <= enter && enter <= exit && enter <= maxDistance)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(direction) < 1e-6f)
            {
                return min <= origin && origin <= max;
            }
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return true;
        }

        // Moves every rigidbody, then sends the trigger messages of the overlapping pairs.
        internal static void Step()
        {
            foreach (Rigidbody rb in Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
            {
                if (rb.useGravity)
                {
                    rb.velocity = rb.velocity + gravity * Time.deltaTime;
                }
                rb.transform.position = rb.transform.position + rb.velocity * Time.deltaTime;
            }
            List<Collider> colliders = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any pair with a trigger gets messages even with no Rigidbody on either
                    // object, unlike Unity, which sends trigger messages only when at least one of
                    // the pair has a Rigidbody.
                    if ((a.isTrigger || b.isTrigger) &&
                        a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z)
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now)
            {
                Send(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
            }
            foreach ((Collider a, Collider b) in touching.Where(pair => !now.Contains(pair)).ToList())
            {
                Send(a, b, "OnTriggerExit");
            }
            touching = now;
        }

        private static void Send(Collider a, Collider b, string message)
        {
            if (a != null && b != null)
            {
                Engine.Send(a.gameObject, message, b);
                Engine.Send(b.gameObject, message, a);
            }
        }

        internal static void Reset() => touching.Clear();
    }
}
