// Stand-in for the Unity engine: physics without a physics engine. Colliders have world bounds (spheres and boxes);
// Raycast and OverlapSphere test the colliders that exist; rigidbodies drift by their velocity (no gravity: a body
// that uses gravity is taken to rest where it is), slowed by ground friction while they touch a collider below them,
// and a fast body is stopped where its path this step first meets a solid collider, so it cannot pass through it;
// overlapping bounds send the trigger and collision messages each frame, except between layers that the layer
// collision matrix (IgnoreLayerCollision) keeps apart.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public struct LayerMask
    {
        // The layers the project names (GlobalRes: Terrain = 1 << 8, Props = 1 << 10).
        static readonly string[] s_names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Terrain", "Player", "Props", "", "DeathObj", "PlayerBullet", "EnemyBullet", "",
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""
        };

        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { LayerMask m; m.value = v; return m; }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            return Array.IndexOf(s_names, layerName);
        }
        public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? s_names[layer] : ""; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        // A sphere collider's world radius, or -1 for box-shaped bounds.
        internal virtual float StandInSphere { get { return -1f; } }

        internal static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }

        // The world box around a local box of the given centre and half size.
        internal Bounds BoxBounds(Vector3 center, Vector3 half)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            Quaternion q = t.rotation;
            Vector3 e = Abs(q * new Vector3(half.x * s.x, 0, 0)) + Abs(q * new Vector3(0, half.y * s.y, 0)) + Abs(q * new Vector3(0, 0, half.z * s.z));
            return new Bounds(t.TransformPoint(center), e * 2f);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        public override Bounds bounds { get { return BoxBounds(center, size * 0.5f); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        internal override float StandInSphere
        {
            get { Vector3 s = Abs(transform.lossyScale); return radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)); }
        }
        public override Bounds bounds
        {
            get { float r = StandInSphere; return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f); }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;
        // The box around the capsule: its axis turned with the object, widened by the radius on every side.
        public override Bounds bounds
        {
            get
            {
                Vector3 s = Abs(transform.lossyScale), axis = Vector3.zero;
                axis[direction] = 1f;
                float r = radius * Mathf.Max(s[(direction + 1) % 3], s[(direction + 2) % 3]);
                float half = Mathf.Max(r, height * 0.5f * s[direction]);
                Vector3 e = Abs(transform.rotation * axis) * (half - r) + new Vector3(r, r, r);
                return new Bounds(transform.TransformPoint(center), e * 2f);
            }
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        public float slopeLimit = 45f;
        public float stepOffset = 0.3f;
        public bool detectCollisions = true;
        public Vector3 velocity;
        public bool isGrounded { get { return true; } }
        public CollisionFlags collisionFlags;

        // Unity's controller is an upright capsule that does not turn with its object.
        public override Bounds bounds
        {
            get
            {
                Vector3 s = Abs(transform.lossyScale);
                float r = radius * Mathf.Max(s.x, s.z), half = Mathf.Max(r, height * 0.5f * s.y);
                return new Bounds(transform.TransformPoint(center), new Vector3(r, half, r) * 2f);
            }
        }

        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 from = transform.position;
            transform.position += motion;
            // A downward move stops on the ground (the Terrain layer) below the controller's feet.
            RaycastHit ground;
            if (motion.y < 0f && Physics.Raycast(from + Vector3.up * 0.1f, Vector3.down, out ground, 0.1f - motion.y, 1 << LayerMask.NameToLayer("Terrain"))
                && transform.position.y < ground.point.y)
                transform.position = new Vector3(transform.position.x, ground.point.y, transform.position.z);
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            collisionFlags = CollisionFlags.Below;
            if (motion != Vector3.zero) Physics.StandInControllerHits(this, motion);
            return collisionFlags;
        }

        // Unity ignores the y speed here and adds gravity; without ground the stand-in keeps the height.
        public bool SimpleMove(Vector3 speed)
        {
            Move(new Vector3(speed.x, 0f, speed.z) * Time.deltaTime);
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public bool freezeRotation;
        public bool detectCollisions = true;
        bool m_sleeping;
        // Unity's default physic material: the friction of a body sliding on the ground.
        const float GroundFriction = 0.6f;
        // Set by each physics step: the body touches a solid collider below it.
        internal bool m_grounded;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            float m = mass > 0f ? mass : 1f, dt = Time.fixedDeltaTime;
            switch (mode)
            {
                case ForceMode.Force: velocity += force * (dt / m); break;
                case ForceMode.Acceleration: velocity += force * dt; break;
                case ForceMode.Impulse: velocity += force / m; break;
                default: velocity += force; break;
            }
            m_sleeping = false;
        }
        public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force, ForceMode.Force); }
        public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.rotation * force, mode); }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f, ForceMode.Force);
        }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            AddExplosionForce(explosionForce, explosionPosition, explosionRadius, upwardsModifier, ForceMode.Force);
        }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 d = transform.position - (explosionPosition - new Vector3(0f, upwardsModifier, 0f));
            float dist = d.magnitude;
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float f = explosionRadius > 0f ? explosionForce * (1f - dist / explosionRadius) : explosionForce;
            AddForce((dist > 1e-5f ? d / dist : Vector3.up) * f, mode);
        }
        public void AddTorque(Vector3 torque) { }
        public void AddTorque(Vector3 torque, ForceMode mode) { }
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion q) { transform.rotation = q; }
        public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; m_sleeping = true; }
        public void WakeUp() { m_sleeping = false; }
        public bool IsSleeping() { return m_sleeping; }

        /// <summary>Moves the body by its velocity for one step; returns the move.</summary>
        internal Vector3 StandInIntegrate(float dt)
        {
            if (isKinematic || m_sleeping) return Vector3.zero;
            if (drag > 0f) velocity *= Mathf.Clamp01(1f - drag * dt);
            if (m_grounded && useGravity)
            {
                // Sliding friction: the ground takes friction * g off the speed along it each second, down to rest.
                Vector3 flat = new Vector3(velocity.x, 0f, velocity.z);
                float speed = flat.magnitude, slow = GroundFriction * Physics.gravity.magnitude * dt;
                flat = speed > slow ? flat * (1f - slow / speed) : Vector3.zero;
                velocity = new Vector3(flat.x, velocity.y, flat.z);
            }
            Vector3 move = velocity * dt;
            if (move != Vector3.zero) transform.position += move;
            return move;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
        public Collider thisCollider;
        public Collider otherCollider;
    }

    public class Collision
    {
        public Collider collider;
        public Rigidbody rigidbody;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts = new ContactPoint[0];
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class ControllerColliderHit
    {
        public CharacterController controller;
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
        public Vector3 moveDirection;
        public float moveLength;
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        Collider m_collider;
        public Collider collider { get { return m_collider; } internal set { m_collider = value; } }
        public Transform transform { get { return m_collider == null ? null : m_collider.transform; } }
        public Rigidbody rigidbody { get { return m_collider == null ? null : m_collider.attachedRigidbody; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = -1;
        public const int IgnoreRaycastLayer = 1 << 2;
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        // The layer collision matrix: bit j of s_ignoreLayers[i] is set when layers i and j do not collide.
        static readonly int[] s_ignoreLayers = new int[32];

        public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31) throw new ArgumentException("layer numbers must be between 0 and 31");
            if (ignore) { s_ignoreLayers[layer1] |= 1 << layer2; s_ignoreLayers[layer2] |= 1 << layer1; }
            else { s_ignoreLayers[layer1] &= ~(1 << layer2); s_ignoreLayers[layer2] &= ~(1 << layer1); }
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31) throw new ArgumentException("layer numbers must be between 0 and 31");
            return (s_ignoreLayers[layer1] & (1 << layer2)) != 0;
        }
        static bool Ignored(Collider a, Collider b) { return GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer); }

        // Pairs overlapping last frame: key = the pair, value = whether it was a trigger contact.
        static readonly Dictionary<KeyValuePair<Collider, Collider>, bool> s_contacts = new Dictionary<KeyValuePair<Collider, Collider>, bool>();

        static bool Live(Collider c) { return Object.StandInIsAlive(c) && c.enabled && c.gameObject.activeInHierarchy; }

        static List<Collider> Colliders()
        {
            List<Collider> l = new List<Collider>();
            foreach (GameObject go in GameObject.StandInAll)
                if (go.activeInHierarchy)
                    foreach (Collider c in go.GetComponents<Collider>()) if (c.enabled) l.Add(c);
            return l;
        }

        static bool InMask(Collider c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }

        static bool Overlap(Collider a, Collider b) { return Overlap(a.bounds, a.StandInSphere, b.bounds, b.StandInSphere); }
        static bool Overlap(Bounds ba, float ra, Bounds bb, float rb)
        {
            if (ra >= 0f && rb >= 0f) return (ba.center - bb.center).sqrMagnitude <= (ra + rb) * (ra + rb);
            if (ra >= 0f) return bb.SqrDistance(ba.center) <= ra * ra;
            if (rb >= 0f) return ba.SqrDistance(bb.center) <= rb * rb;
            return ba.Intersects(bb);
        }

        static bool Contains(Collider c, Vector3 p)
        {
            float r = c.StandInSphere;
            Bounds b = c.bounds;
            return r >= 0f ? (p - b.center).sqrMagnitude < r * r : b.Contains(p);
        }

        // The distance along a normalized ray to the collider's surface, or -1.
        static float Cast(Collider c, Vector3 o, Vector3 d, out Vector3 normal)
        {
            normal = -d;
            float r = c.StandInSphere;
            Bounds b = c.bounds;
            if (r >= 0f)
            {
                Vector3 m = o - b.center;
                float bq = Vector3.Dot(m, d), cq = Vector3.Dot(m, m) - r * r;
                float disc = bq * bq - cq;
                if (disc < 0f) return -1f;
                float t = -bq - Mathf.Sqrt(disc);
                if (t < 0f) return -1f;
                normal = (o + d * t - b.center).normalized;
                return t;
            }
            float tmin = 0f, tmax = float.MaxValue;
            int axis = -1;
            Vector3 lo = b.min, hi = b.max;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return -1f; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return -1f;
            }
            if (axis >= 0) { normal = Vector3.zero; normal[axis] = d[axis] > 0f ? -1f : 1f; }
            return tmin;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction)
        {
            RaycastHit h; return Raycast(origin, direction, out h, float.PositiveInfinity, DefaultRaycastLayers);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
        {
            RaycastHit h; return Raycast(origin, direction, out h, distance, DefaultRaycastLayers);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
        {
            RaycastHit h; return Raycast(origin, direction, out h, distance, layerMask);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask); }

        /// <summary>The nearest collider in the mask along the ray; colliders that hold the origin are not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return false;
            bool found = false;
            foreach (Collider c in Colliders())
            {
                if (!InMask(c, layerMask) || Contains(c, origin)) continue;
                Vector3 n;
                float t = Cast(c, origin, d, out n);
                if (t < 0f || t > distance || found && t >= hitInfo.distance) continue;
                found = true;
                hitInfo.distance = t; hitInfo.point = origin + d * t; hitInfo.normal = n; hitInfo.collider = c;
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> l = new List<Collider>();
            foreach (Collider c in Colliders())
            {
                if (!InMask(c, layerMask)) continue;
                float r = c.StandInSphere;
                Bounds b = c.bounds;
                bool hit = r >= 0f ? (b.center - position).sqrMagnitude <= (r + radius) * (r + radius) : b.SqrDistance(position) <= radius * radius;
                if (hit) l.Add(c);
            }
            return l.ToArray();
        }

        static Vector3 Velocity(Collider c)
        {
            CharacterController cc = c as CharacterController;
            if (cc != null) return cc.velocity;
            Rigidbody r = c.attachedRigidbody;
            return r != null ? r.velocity : Vector3.zero;
        }

        static bool Moves(Collider c) { return c is CharacterController || c.attachedRigidbody != null || c.GetComponent<CharacterController>() != null; }

        static void Send(Collider to, string message, object arg)
        {
            if (!Live(to)) return;
            GameObject go = to.gameObject;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody r = to.attachedRigidbody;
            if (r != null && r.gameObject != go && Object.StandInIsAlive(r)) r.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        static Collision CollisionWith(Collider self, Collider other)
        {
            Collision c = new Collision();
            c.collider = other;
            c.rigidbody = other.attachedRigidbody;
            c.relativeVelocity = Velocity(self) - Velocity(other);
            Bounds a = self.bounds, b = other.bounds;
            Vector3 lo = Vector3.Max(a.min, b.min), hi = Vector3.Min(a.max, b.max);
            ContactPoint p = new ContactPoint();
            p.point = (lo + hi) * 0.5f;
            p.normal = (a.center - b.center).normalized;
            p.thisCollider = self; p.otherCollider = other;
            c.contacts = new[] { p };
            return c;
        }

        static void Dispatch(Collider a, Collider b, bool trigger, string phase)
        {
            if (trigger)
            {
                Send(a, "OnTrigger" + phase, b);
                Send(b, "OnTrigger" + phase, a);
            }
            else
            {
                Collision ca = CollisionWith(a, b), cb = CollisionWith(b, a);
                Send(a, "OnCollision" + phase, ca);
                Send(b, "OnCollision" + phase, cb);
            }
        }

        // When bounds a (sphere radius ra, or -1 for a box), moved by move, are within the box around bounds b grown by
        // a's size: false when they never are in [0, 1], else the times they enter and leave it.
        static bool Sweep(Bounds a, float ra, Vector3 move, Bounds b, float rb, out float tmin, out float tmax)
        {
            Vector3 o = a.center, e = ra >= 0f ? new Vector3(ra, ra, ra) : a.extents;
            Vector3 lo = b.min - e, hi = b.max + e;
            tmin = 0f; tmax = 1f;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(move[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
                float t1 = (lo[i] - o[i]) / move[i], t2 = (hi[i] - o[i]) / move[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tmin) tmin = t1;
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            return true;
        }

        // A body that moved this step past a solid collider (clear of it before and after the move) is put back at the
        // first point of its path where it touches it, as continuous collision detection does, so the contact is seen.
        static void StopAtFirstContact(Rigidbody body, Vector3 move, List<Collider> all)
        {
            float first = 2f, len = move.magnitude;
            foreach (Collider c in all)
            {
                if (c.isTrigger || c.attachedRigidbody != body) continue;
                Bounds end = c.bounds, start = new Bounds(end.center - move, end.size);
                float r = c.StandInSphere;
                Vector3 ext = start.extents;
                // Steps along the path no longer than half the collider, so no point of the path is left untested.
                float half = r >= 0f ? r : Mathf.Min(ext.x, Mathf.Min(ext.y, ext.z));
                float step = Mathf.Max(half, 0.01f) / len;
                foreach (Collider o in all)
                {
                    if (o.isTrigger || o.gameObject == c.gameObject || (object)o.attachedRigidbody == body || Ignored(c, o)) continue;
                    Bounds ob = o.bounds;
                    float orad = o.StandInSphere, t0, t1;
                    if (!Sweep(start, r, move, ob, orad, out t0, out t1) || t0 >= first) continue;
                    if (Overlap(start, r, ob, orad) || Overlap(end, r, ob, orad)) continue;
                    for (float t = t0; t <= t1 && t < first; t += step)
                        if (Overlap(new Bounds(start.center + move * t, start.size), r, ob, orad)) { first = t; break; }
                }
            }
            if (first <= 1f) body.transform.position -= move * (1f - first);
        }

        /// <summary>One physics step: rigidbodies move by their velocity (a fast one stops at the first solid collider
        /// on its way), then the trigger and collision messages of the overlapping collider bounds are sent.</summary>
        public static void StandInStep()
        {
            float dt = Time.deltaTime;
            List<KeyValuePair<Rigidbody, Vector3>> moved = new List<KeyValuePair<Rigidbody, Vector3>>();
            foreach (GameObject go in GameObject.StandInAll)
                if (go.activeInHierarchy)
                    foreach (Rigidbody r in go.GetComponents<Rigidbody>())
                    {
                        Vector3 move = r.StandInIntegrate(dt);
                        r.m_grounded = false;
                        if (move != Vector3.zero && r.detectCollisions) moved.Add(new KeyValuePair<Rigidbody, Vector3>(r, move));
                    }
            if (moved.Count > 0)
            {
                List<Collider> solid = Colliders();
                foreach (KeyValuePair<Rigidbody, Vector3> m in moved) StopAtFirstContact(m.Key, m.Value, solid);
            }

            List<Collider> all = Colliders();
            int n = all.Count;
            Bounds[] bounds = new Bounds[n];
            float[] radius = new float[n];
            Rigidbody[] body = new Rigidbody[n];
            bool[] moves = new bool[n];
            for (int i = 0; i < n; i++)
            {
                bounds[i] = all[i].bounds; radius[i] = all[i].StandInSphere;
                body[i] = all[i].attachedRigidbody; moves[i] = Moves(all[i]);
            }
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            List<KeyValuePair<KeyValuePair<Collider, Collider>, bool>> touching = new List<KeyValuePair<KeyValuePair<Collider, Collider>, bool>>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    Collider a = all[i], b = all[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !moves[i] && !moves[j]) continue;
                    if (!Overlap(bounds[i], radius[i], bounds[j], radius[j])) continue;
                    if (a.gameObject == b.gameObject || body[i] != null && (object)body[i] == body[j] || Ignored(a, b)) continue;
                    KeyValuePair<Collider, Collider> key = new KeyValuePair<Collider, Collider>(a, b);
                    now.Add(key);
                    touching.Add(new KeyValuePair<KeyValuePair<Collider, Collider>, bool>(key, trigger));
                }

            List<KeyValuePair<Collider, Collider>> ended = new List<KeyValuePair<Collider, Collider>>();
            List<bool> endedTrigger = new List<bool>();
            foreach (KeyValuePair<KeyValuePair<Collider, Collider>, bool> old in s_contacts)
                if (!now.Contains(old.Key)) { ended.Add(old.Key); endedTrigger.Add(old.Value); }
            Dictionary<KeyValuePair<Collider, Collider>, bool> before = new Dictionary<KeyValuePair<Collider, Collider>, bool>(s_contacts);
            s_contacts.Clear();
            foreach (KeyValuePair<KeyValuePair<Collider, Collider>, bool> t in touching) s_contacts[t.Key] = t.Value;

            // A body rests on the ground while one of its solid colliders touches a solid collider whose top is no
            // higher than that collider's middle.
            foreach (KeyValuePair<KeyValuePair<Collider, Collider>, bool> t in touching)
            {
                if (t.Value) continue;
                Collider a = t.Key.Key, b = t.Key.Value;
                Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                if (ra != null && b.bounds.max.y <= a.bounds.center.y + 1e-4f) ra.m_grounded = true;
                if (rb != null && a.bounds.max.y <= b.bounds.center.y + 1e-4f) rb.m_grounded = true;
            }

            foreach (KeyValuePair<KeyValuePair<Collider, Collider>, bool> t in touching)
            {
                Collider a = t.Key.Key, b = t.Key.Value;
                if (!Live(a) || !Live(b)) continue;
                Dispatch(a, b, t.Value, before.ContainsKey(t.Key) ? "Stay" : "Enter");
            }
            // Unity sends no exit message for a collider that was destroyed or disabled.
            for (int i = 0; i < ended.Count; i++)
                if (Live(ended[i].Key) && Live(ended[i].Value)) Dispatch(ended[i].Key, ended[i].Value, endedTrigger[i], "Exit");
        }

        // CharacterController.Move: Unity's OnControllerColliderHit for each solid collider the controller now touches.
        internal static void StandInControllerHits(CharacterController cc, Vector3 motion)
        {
            if (!Live(cc)) return;
            foreach (Collider c in Colliders())
            {
                if (c == cc || c.isTrigger || c.gameObject == cc.gameObject || Ignored(cc, c) || !Overlap(cc, c)) continue;
                ControllerColliderHit h = new ControllerColliderHit();
                h.controller = cc; h.collider = c;
                h.moveDirection = motion.normalized; h.moveLength = motion.magnitude;
                h.point = c.bounds.center; h.normal = (cc.transform.position - c.bounds.center).normalized;
                cc.collisionFlags |= CollisionFlags.Sides;
                cc.gameObject.SendMessage("OnControllerColliderHit", h, SendMessageOptions.DontRequireReceiver);
                if (!Live(cc)) return;
            }
        }
    }
}
