// Stand-in for the Unity engine: colliders, rays against box and sphere colliders (nothing is simulated), and Input (no device: what the host sets).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        // Distance along the ray to the collider's surface, or -1 when it misses.
        internal virtual float Hit(Ray ray) => -1;
    }
    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override float Hit(Ray ray)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center, d = Vector3.Unscale(transform.InverseTransformDirection(ray.direction), transform.lossyScale);
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float h = size[i] / 2;
                if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < -h || o[i] > h) return -1; continue; }
                float a = (-h - o[i]) / d[i], b = (h - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(a, b)); tmax = Math.Min(tmax, Math.Max(a, b));
            }
            if (tmax < Math.Max(tmin, 0)) return -1;
            var local = o + d * Math.Max(tmin, 0);
            return Vector3.Distance(ray.origin, transform.TransformPoint(local + center));
        }
    }
    public sealed class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override float Hit(Ray ray)
        {
            var s = transform.lossyScale; float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            var oc = ray.origin - transform.TransformPoint(center); float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r, disc = b * b - c;
            if (disc < 0) return -1;
            float t = -b - (float)Math.Sqrt(disc); if (t < 0) t = -b + (float)Math.Sqrt(disc);
            return t < 0 ? -1 : t;
        }
    }
    /// <summary>
    /// CapsuleCollider and MeshCollider keep the base Hit, which always answers a miss, so
    /// Physics.Raycast never hits them in this stub, unlike Unity, which tests their shapes.
    /// </summary>
    public sealed class CapsuleCollider : Collider { public Vector3 center { get; set; } public float radius { get; set; } = 0.5f; public float height { get; set; } = 2; }
    public sealed class MeshCollider : Collider { }
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public struct LayerMask
    {
        int m; public int value { get => m; set => m = value; }
        public static implicit operator int(LayerMask l) => l.m;
        public static implicit operator LayerMask(int i) => new LayerMask { m = i };
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4, AllLayers = -1, IgnoreRaycastLayer = 4;
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        // Tests enabled box and sphere colliders on active objects in the mask's layers; the nearest hit wins.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default; float best = maxDistance; bool found = false;
            foreach (var go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
                foreach (var c in go.comps)
                    if (c is Collider col && col.enabled && !col.destroyed)
                    {
                        float t = col.Hit(ray);
                        // The hit normal here is the reversed ray direction, not the surface
                        // normal at the hit point that Unity reports.
                        if (t >= 0 && t <= best) { best = t; found = true; hitInfo = new RaycastHit { collider = col, distance = t, point = ray.GetPoint(t), normal = -ray.direction }; }
                    }
            }
            return found;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Raycast(new Ray(origin, direction), out _, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }
    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, S = 115, W = 119, Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }

    // No input device: the host (or a test) sets the mouse, touches and keys that the code then reads.
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static int keyFrame = -1;
        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        static bool Fresh() => keyFrame == Time.frameCount;
        /// <summary>For the host, between frames: presses (true) or releases a key; GetKeyDown answers it during the next
        /// frame, as the engine reads input at a frame's start.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (keyFrame != Time.frameCount + 1) { down.Clear(); keyFrame = Time.frameCount + 1; }
            if (pressed) { if (held.Add(key)) down.Add(key); } else held.Remove(key);
        }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Fresh() && down.Contains(key);
    }
}
