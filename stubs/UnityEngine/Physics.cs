// Stand-in for the Unity engine (UnityEngine.dll), not Unity's code: colliders as boxes around
// their object's position, overlaps sent once as OnCollisionEnter or OnTriggerEnter, raycasts, and
// rigidbodies moved by their velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Collider : Component {
        public Vector3 size = Vector3.one;
        public bool isTrigger;
        /// <summary>
        /// The box is axis-aligned and ignores the object's rotation and localScale, unlike Unity,
        /// where colliders turn and scale with their transform.
        /// </summary>
        internal Vector3 min => transform.position - size / 2;
        internal Vector3 max => transform.position + size / 2;
    }

    public class Rigidbody : Component {
        public Vector3 velocity;
        /// <summary>
        /// Mass is taken as 1 and gravity is never applied. A default Unity Rigidbody divides the
        /// force by its mass and also falls under gravity.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
    }

    public class Collision {
        public GameObject gameObject { get; internal set; }
    }

    public struct Ray {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit {
        public Transform transform { get; internal set; }
    }

    public static class Physics {
        internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) {
            if (ignore) { ignored.Add((layer1, layer2)); ignored.Add((layer2, layer1)); }
            else { ignored.Remove((layer1, layer2)); ignored.Remove((layer2, layer1)); }
        }

        static Collider[] Colliders() => Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().ToArray();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (Collider c in Colliders()) {
                // Starting near at 0 means a ray that begins inside a box hits it at distance 0.
                // Unity's raycasts do not detect colliders that contain the ray's origin.
                float near = 0, far = float.MaxValue;
                bool hit = true;
                for (int axis = 0; axis < 3 && hit; axis++) {
                    float o = Get(ray.origin, axis), d = Get(ray.direction, axis), lo = Get(c.min, axis), hi = Get(c.max, axis);
                    if (Math.Abs(d) < 1e-6f) { hit = o >= lo && o <= hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    hit = near <= far;
                }
                if (hit && near < nearest) { nearest = near; hitInfo.transform = c.transform; }
            }
            return nearest < float.MaxValue;
        }

        static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        static bool Overlap(Collider a, Collider b) =>
            a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;

        internal static void Step() {
            foreach (Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>())
                body.transform.position += body.velocity * Time.deltaTime;
            Collider[] colliders = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++) {
                    Collider a = colliders[i], b = colliders[j];
                    // A pair reports contact even when neither object has a Rigidbody. Unity sends
                    // collision and trigger messages only when at least one of the two has one.
                    if (a.gameObject == b.gameObject || ignored.Contains((a.gameObject.layer, b.gameObject.layer)) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger) {
                        EngineHost.Send(a.gameObject, "OnTriggerEnter", b, false);
                        EngineHost.Send(b.gameObject, "OnTriggerEnter", a, false);
                    } else {
                        EngineHost.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject }, false);
                        EngineHost.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject }, false);
                    }
                }
            touching.Clear();
            touching.UnionWith(now);
        }
    }
}
