// Plain stand-in for the Unity engine (not Unity): box colliders as triggers, and box casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new(1, 1, 1);

        internal (Vector3 min, Vector3 max) Bounds
        {
            get
            {
                var scale = transform.lossyScale;
                var middle = transform.position + Vector3.Scale(scale, center);
                var half = Vector3.Scale(scale, size) / 2;
                half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
                return (middle - half, middle + half);
            }
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        internal static readonly HashSet<(BoxCollider, BoxCollider)> contacts = new();

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;

        static List<BoxCollider> Colliders() => Engine.Components().OfType<BoxCollider>().Where(Engine.Live).ToList();

        /// <summary>
        /// One physics step: colliders under different roots that overlap get OnTriggerEnter on the
        /// first step, OnTriggerStay on each, and OnTriggerExit when they part.
        /// </summary>
        internal static void Step()
        {
            // Unlike Unity, any two box colliders under different roots act as triggers here. No
            // isTrigger flag or Rigidbody is needed, and box bounds never rotate with the
            // transform.
            var colliders = Colliders().OrderBy(c => c.GetInstanceID()).ToList();
            var touching = new List<(BoxCollider, BoxCollider)>();
            for (var i = 0; i < colliders.Count; i++)
                for (var j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].transform.root != colliders[j].transform.root && Overlap(colliders[i].Bounds, colliders[j].Bounds))
                        touching.Add((colliders[i], colliders[j]));
            var parted = contacts.Except(touching).ToList();
            foreach (var pair in touching)
            {
                if (contacts.Add(pair)) Tell(pair, "OnTriggerEnter");
                Tell(pair, "OnTriggerStay");
            }
            foreach (var pair in parted)
            {
                contacts.Remove(pair);
                Tell(pair, "OnTriggerExit");
            }
        }

        static void Tell((BoxCollider a, BoxCollider b) pair, string message)
        {
            foreach (var c in pair.a.gameObject.components.ToList()) Engine.Send(c, message, pair.b);
            foreach (var c in pair.b.gameObject.components.ToList()) Engine.Send(c, message, pair.a);
        }

        /// <summary>Sweeps the box along direction; colliders it already overlaps at the start are not hit.</summary>
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo, Quaternion orientation, float maxDistance)
        {
            // The orientation argument is ignored here, unlike Unity. The hit is the collider
            // whose transform lies nearest center, not the first one met along the sweep, and only
            // collider is filled in.
            var end = center + direction.normalized * maxDistance;
            var start = (center - halfExtents, center + halfExtents);
            var min = new Vector3(Math.Min(center.x, end.x), Math.Min(center.y, end.y), Math.Min(center.z, end.z)) - halfExtents;
            var max = new Vector3(Math.Max(center.x, end.x), Math.Max(center.y, end.y), Math.Max(center.z, end.z)) + halfExtents;
            hitInfo = new RaycastHit
            {
                collider = Colliders().Where(c => Overlap((min, max), c.Bounds) && !Overlap(start, c.Bounds))
                    .OrderBy(c => Vector3.Distance(center, c.transform.position)).FirstOrDefault()
            };
            return hitInfo.collider != null;
        }
    }
}
