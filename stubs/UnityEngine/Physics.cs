// Stand-in for the engine's physics and camera: box triggers (OnTriggerEnter once, then
// OnTriggerStay each frame while two boxes overlap and one side has a Rigidbody), raycasts that
// hit the boxes under a point, and a camera that maps the 480 x 800 screen one to one.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        /// <summary>The box, before the object's scale.</summary>
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Active { get { return enabled && !destroyed && gameObject.isLive; } }

        internal bool Contains(float x, float y)
        {
            Vector3 c = transform.position, s = Vector3.Scale(size, transform.lossyScale);
            return Mathf.Abs(x - c.x) <= Mathf.Abs(s.x) / 2 && Mathf.Abs(y - c.y) <= Mathf.Abs(s.y) / 2;
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 sa = Vector3.Scale(size, transform.lossyScale), sb = Vector3.Scale(other.size, other.transform.lossyScale);
            return Mathf.Abs(a.x - b.x) * 2 <= Mathf.Abs(sa.x) + Mathf.Abs(sb.x)
                && Mathf.Abs(a.y - b.y) * 2 <= Mathf.Abs(sa.y) + Mathf.Abs(sb.y);
        }

        internal bool HasBody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.gameObject.rigidbody != null) return true;
                return false;
            }
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Does nothing, because no body moves or sleeps in this stub; in Unity it wakes a sleeping
        /// body.
        /// </summary>
        public void WakeUp() { }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        internal static readonly HashSet<(int, int)> contacts = new HashSet<(int, int)>();

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            RaycastHit[] hits = RaycastAll(ray.origin, ray.direction, distance);
            hit = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        // Rays go into the screen, so a hit is a box under the origin's x and y, nearest first.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
        {
            // The ray's direction and the distance play no part here, unlike Unity, which tests
            // only along the ray and only up to that distance.
            List<Collider> under = new List<Collider>();
            foreach (Collider c in Engine.colliders)
                if (c.Active && c.Contains(origin.x, origin.y)) under.Add(c);
            under.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
            return under.ConvertAll(c => new RaycastHit { collider = c }).ToArray();
        }

        internal static void Simulate()
        {
            List<Collider> active = Engine.colliders.FindAll(c => c.Active);
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            for (int i = 0; i < active.Count; i++)
                for (int j = i + 1; j < active.Count; j++)
                {
                    Collider a = active[i], b = active[j];
                    if (a.gameObject == b.gameObject || !a.Active || !b.Active || !a.Overlaps(b) || !(a.HasBody || b.HasBody)) continue;
                    (int, int) key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
                    now.Add(key);
                    string message = contacts.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter";
                    Engine.Notify(a.gameObject, message, b);
                    Engine.Notify(b.gameObject, message, a);
                }
            // Pairs that stop overlapping simply drop out, and no OnTriggerExit is sent, unlike
            // Unity.
            contacts.Clear();
            contacts.UnionWith(now);
        }
    }

    public sealed class Camera : Behaviour
    {
        public float far = 1000;
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, -far), Vector3.forward); }
    }
}
