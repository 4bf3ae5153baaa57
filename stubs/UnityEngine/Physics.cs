// Stand-in for the Unity engine (UnityEngine): plain physics. Every collider is an axis-aligned box in world
// space; raycasts, trigger enter and character controller hits are worked out from these boxes. Nothing
// is simulated (no rigidbodies, no blocking).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public bool Intersects(Bounds other)
        {
            Vector3 aMin = min, aMax = max, bMin = other.min, bMax = other.max;
            return aMin.x <= bMax.x && aMax.x >= bMin.x && aMin.y <= bMax.y && aMax.y >= bMin.y && aMin.z <= bMax.z && aMax.z >= bMin.z;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Bounds bounds { get { return WorldBounds(); } }

        internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }

        internal static Vector3 Abs(Vector3 v) { return new Vector3(System.Math.Abs(v.x), System.Math.Abs(v.y), System.Math.Abs(v.z)); }
    }

    // Rotation is ignored: the box stays aligned with the world axes.
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Bounds WorldBounds()
        {
            return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale)));
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;

        // The capsule is taken as the box around it.
        internal override Bounds WorldBounds()
        {
            Vector3 scale = Abs(transform.lossyScale);
            float width = 2f * radius * Mathf.Max(scale.x, scale.z);
            return new Bounds(transform.TransformPoint(center), new Vector3(width, Mathf.Max(height * scale.y, width), width));
        }

        // Moves the object (nothing blocks it), then reports every solid collider it overlaps.
        public void Move(Vector3 motion)
        {
            // Move returns nothing here, unlike Unity, whose Move returns CollisionFlags.
            if (!enabled) return;
            transform.position += motion;
            Bounds own = bounds;
            List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
            foreach (Collider other in Host.FindAll<Collider>())
            {
                if (other.enabled && !other.isTrigger && other.gameObject != gameObject && other.bounds.Intersects(own))
                    hits.Add(new ControllerColliderHit { collider = other });
            }
            foreach (ControllerColliderHit hit in hits)
            {
                if (this && hit.collider) gameObject.SendMessage("OnControllerColliderHit", hit, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public class ControllerColliderHit
    {
        /// <summary>
        /// Only the collider is kept here, unlike Unity, whose hit also carries the contact point,
        /// normal, move direction and move length.
        /// </summary>
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    // OnCollisionEnter's argument; nothing here raises that event (there are no rigidbodies).
    public class Collision { }

    public struct RaycastHit
    {
        /// <summary>
        /// Only the collider is filled in here, unlike Unity, whose hit also reports point, normal
        /// and distance.
        /// </summary>
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> builtInLayers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
        static readonly Dictionary<string, int> addedLayers = new Dictionary<string, int>();

        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        public static int NameToLayer(string layerName)
        {
            int layer;
            if (addedLayers.TryGetValue(layerName, out layer) || builtInLayers.TryGetValue(layerName, out layer)) return layer;
            return -1;
        }

        // Host.AddLayer extends the table through this.
        internal static void AddLayer(string layerName, int layer) { addedLayers[layerName] = layer; }

        internal static void ResetLayers() { addedLayers.Clear(); }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);
        static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
        }

        // Nearest hit first; like Unity, a collider the ray starts inside is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            direction = direction.normalized;
            float nearest = distance;
            foreach (Collider collider in Host.FindAll<Collider>())
            {
                if (!collider.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0) continue;
                float entry;
                if (RayEntersBox(origin, direction, collider.bounds, out entry) && entry <= nearest)
                {
                    nearest = entry;
                    hitInfo = new RaycastHit { collider = collider };
                }
            }
            return hitInfo.collider != null;
        }

        static bool RayEntersBox(Vector3 origin, Vector3 direction, Bounds box, out float entry)
        {
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            Vector3 min = box.min, max = box.max;
            for (int axis = 0; axis < 3; axis++)
            {
                if (System.Math.Abs(direction[axis]) < 1e-8f)
                {
                    if (origin[axis] < min[axis] || origin[axis] > max[axis]) { entry = 0f; return false; }
                    continue;
                }
                float t1 = (min[axis] - origin[axis]) / direction[axis], t2 = (max[axis] - origin[axis]) / direction[axis];
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            }
            entry = enter;
            return enter <= exit && enter >= 0f;
        }

        // After each fixed step: OnTriggerEnter to both objects when two colliders, one a trigger, begin to overlap.
        internal static void Step()
        {
            // Trigger pairs fire here with no rigidbody on either object, unlike Unity, which
            // needs one. Only OnTriggerEnter is sent, never OnTriggerStay or OnTriggerExit.
            List<Collider> colliders = Host.FindAll<Collider>().FindAll(collider => collider.enabled);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    if (!overlapping.Contains((a, b)) && !overlapping.Contains((b, a))) entered.Add((a, b));
                }
            }
            overlapping = now;
            foreach ((Collider a, Collider b) in entered)
            {
                if (a && b) a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                if (a && b) b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
            }
        }

        internal static void ResetOverlaps() { overlapping.Clear(); }
    }
}
