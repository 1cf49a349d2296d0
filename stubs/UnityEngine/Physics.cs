// Stand-in for the Unity engine (UnityEngine): physics, plainly - rigid bodies integrated in the fixed step, a flat ground
// at height 0 (the missing terrain, its collider named "runway", layer 15 as the game's terrain raycasts expect),
// wheel colliders on that ground, bounds-overlap triggers, ground collisions, raycasts. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
        FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Collision
    {
        /// <summary>
        /// Carries only the collider, which for ground contacts is the ground's. Unity's Collision
        /// also gives the contacts, the relative velocity and the other object.
        /// </summary>
        public Collider collider { get; internal set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
    }

    public class Rigidbody : Component
    {
        internal Vector3 forceAccel, deltaV, torqueAccel, torque, deltaW, angImpulse;
        Vector3 v, w, com;
        float m = 1f;
        public Vector3 velocity { get { return v; } set { v = value; } }
        public Vector3 angularVelocity { get { return w; } set { w = value; } }
        public float mass { get { return m; } set { m = Math.Max(1e-7f, value); } }
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool detectCollisions { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 worldCenterOfMass => transform.TransformPoint(com);
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void Sleep() { v = w = Vector3.zero; }
        /// <summary>
        /// Bodies never sleep here, so there is nothing to wake.
        /// </summary>
        public void WakeUp() { }

        // Box inertia from the body's colliders' extent (unit cube when it has none).
        Vector3 DefaultInertia()
        {
            Vector3 s = Vector3.one;
            var cols = gameObject.GetComponentsInChildren<Collider>().Where(c => c.enabled && !c.isTrigger && c.attachedRigidbody == this).ToArray();
            if (cols.Length > 0)
            {
                Bounds b = cols[0].bounds;
                foreach (Collider c in cols) b.Encapsulate(c.bounds);
                s = Vector3.Max(b.size, new Vector3(0.1f, 0.1f, 0.1f));
            }
            // Inertia is that of a solid box filling the world-aligned bounds of the body's solid
            // colliders, with each side at least 0.1. For mass 12 and a 1 by 1 by 1 box, it is
            // 12/12 times (1+1) = 2 about every axis. Unity derives inertia from the colliders'
            // shapes and lets inertiaTensor set it.
            return m / 12f * new Vector3(s.y * s.y + s.z * s.z, s.x * s.x + s.z * s.z, s.x * s.x + s.y * s.y);
        }

        static Vector3 Linear(Vector3 f, ForceMode mode, float mass, out bool instant)
        {
            instant = mode == ForceMode.Impulse || mode == ForceMode.VelocityChange;
            return mode == ForceMode.Force || mode == ForceMode.Impulse ? f / mass : f;
        }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            Vector3 a = Linear(force, mode, m, out bool instant);
            if (instant) deltaV += a; else forceAccel += a;
        }
        public void AddForce(float x, float y, float z, ForceMode mode) => AddForce(new Vector3(x, y, z), mode);
        public void AddRelativeForce(Vector3 force, ForceMode mode) => AddForce(transform.TransformDirection(force), mode);
        public void AddRelativeForce(float x, float y, float z, ForceMode mode) => AddRelativeForce(new Vector3(x, y, z), mode);
        public void AddTorque(Vector3 t, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: torque += t; break;           // divided by inertia in the step
                case ForceMode.Acceleration: torqueAccel += t; break;
                case ForceMode.Impulse: angImpulse += t; break;
                default: deltaW += t; break;
            }
        }
        public void AddRelativeTorque(Vector3 t, ForceMode mode) => AddTorque(transform.TransformDirection(t), mode);
        public void AddRelativeTorque(float x, float y, float z, ForceMode mode) => AddRelativeTorque(new Vector3(x, y, z), mode);
        public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForceAtPosition(force, position, ForceMode.Force);
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode == ForceMode.Acceleration ? ForceMode.Force : mode == ForceMode.VelocityChange ? ForceMode.Impulse : mode);
        }
        public Vector3 GetPointVelocity(Vector3 worldPoint) => v + Vector3.Cross(w, worldPoint - worldCenterOfMass);

        // ---- the solver's view
        Vector3? stepInertia;   // the inertia for the step under way (the colliders are measured once per step)
        internal void BeginStep() { stepInertia = DefaultInertia(); }
        internal void EndStep() { stepInertia = null; }
        internal Vector3 InvInertiaWorld(Vector3 t)
        {
            Quaternion r = transform.rotation;
            Vector3 l = Quaternion.Inverse(r) * t, I = stepInertia ?? DefaultInertia();
            l = new Vector3(I.x > 1e-9f ? l.x / I.x : 0, I.y > 1e-9f ? l.y / I.y : 0, I.z > 1e-9f ? l.z / I.z : 0);
            return r * l;
        }
        /// <summary>Impulse that changes the velocity of a point along n by dv (for contacts and tyres).</summary>
        internal void ApplyPointVelocityChange(Vector3 point, Vector3 n, float dv, float maxImpulse = float.PositiveInfinity)
        {
            Vector3 r = point - worldCenterOfMass;
            float k = 1f / m + Vector3.Dot(n, Vector3.Cross(InvInertiaWorld(Vector3.Cross(r, n)), r));
            if (k <= 0) return;
            float j = dv / k;
            if (Math.Abs(j) > maxImpulse) j = Math.Sign(j) * maxImpulse;
            ApplyImpulse(point, n * j);
        }
        internal void ApplyImpulse(Vector3 point, Vector3 j)
        {
            v += j / m;
            w += InvInertiaWorld(Vector3.Cross(point - worldCenterOfMass, j));
        }
        internal void IntegrateVelocity(float dt)
        {
            // Gravity is fixed at Unity's default, and there is no Physics.gravity here to change
            // it.
            Vector3 g = useGravity ? new Vector3(0, -9.81f, 0) : Vector3.zero;
            v += (g + forceAccel) * dt + deltaV;
            v *= Math.Max(0f, 1f - drag * dt);
            w += (torqueAccel + InvInertiaWorld(torque)) * dt + deltaW + InvInertiaWorld(angImpulse);
            w *= Math.Max(0f, 1f - angularDrag * dt);
            if (w.magnitude > 7f) w = w.normalized * 7f;   // Unity's default maximum angular velocity
            ClearForces();
            Constrain();
        }
        internal void ClearForces() { forceAccel = deltaV = torqueAccel = torque = deltaW = angImpulse = Vector3.zero; }
        internal void Constrain()
        {
            RigidbodyConstraints c = constraints;
            if ((c & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
            if ((c & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
            if ((c & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
            if ((c & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0;
            if ((c & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0;
            if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0;
        }
        internal void IntegratePosition(float dt)
        {
            Vector3 c0 = worldCenterOfMass;
            float ang = w.magnitude * dt * Mathf.Rad2Deg;
            if (ang > 1e-7f) transform.rotation = Quaternion.AngleAxis(ang, w) * transform.rotation;
            // rotate about the centre of mass, then move it
            transform.position += c0 - worldCenterOfMass + v * dt;
        }
    }

    public class Collider : Component
    {
        bool enabledField = true;
        public bool enabled { get { return enabledField; } set { enabledField = value; } }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();
        /// <summary>World axis-aligned box around the collider.</summary>
        public virtual Bounds bounds => Box(Vector3.zero, Vector3.one);
        internal Bounds Box(Vector3 center, Vector3 size)
        {
            Vector3 e = size * 0.5f;
            var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
            return b;
        }
        internal bool Live => enabledField && !destroyed && gameObject.IsLive;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds => Box(center, size);
    }

    /// <summary>The missing terrain: an endless flat ground whose top is at height 0.</summary>
    internal sealed class GroundCollider : Collider
    {
        public override Bounds bounds => new Bounds(new Vector3(0, -0.5f, 0), new Vector3(1e7f, 1f, 1e7f));
    }

    public struct WheelHit
    {
        public Collider collider { get; set; }
        public float force { get; set; }
    }

    /// <summary>A wheel on the flat ground: spring/damper suspension, side grip, rolling and brakes.</summary>
    public class WheelCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float suspensionDistance { get; set; } = 0.3f;
        public float brakeTorque { get; set; }
        public float steerAngle { get; set; }
        public bool isGrounded { get; private set; }
        WheelHit hit;
        float compression, lastCompression = -1f;
        public bool GetGroundHit(out WheelHit h) { h = hit; return isGrounded; }
        public override Bounds bounds { get { Vector3 p; Quaternion q; GetWorldPose(out p, out q); return new Bounds(p, Vector3.one * radius * 2f); } }
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            Vector3 down = -transform.up;
            pos = transform.position + down * (suspensionDistance - compression);
            // The pose carries only the steer angle. Unity's pose also turns with the wheel's
            // roll.
            quat = transform.rotation * Quaternion.Euler(0, steerAngle, 0);
        }
        Vector3 Forward(Vector3 up)
        {
            Vector3 f = Quaternion.AngleAxis(steerAngle, transform.up) * transform.forward;
            f = Vector3.ProjectOnPlane(f, up);
            return f.sqrMagnitude < 1e-8f ? Vector3.ProjectOnPlane(transform.up, up).normalized : f.normalized;
        }

        /// <summary>Suspension: finds the ground under the wheel and pushes the body with the spring and damper.</summary>
        internal void Suspension(Rigidbody body, float dt)
        {
            Vector3 anchor = transform.position, down = -transform.up;
            float reach = suspensionDistance + radius;
            isGrounded = false;
            if (down.y >= -1e-3f || !Live) { compression = 0; lastCompression = -1; return; }
            // The only surface a wheel finds is the flat ground at height 0. For an upright wheel
            // with its anchor 0.6 up, reach 0.8 gives d = 0.6 and compression 0.2. Unity's wheel
            // casts against the scene's colliders.
            float d = anchor.y / -down.y;   // distance along the suspension to the ground plane
            if (d > reach) { compression = 0; lastCompression = -1; return; }
            isGrounded = true;
            compression = Mathf.Clamp(reach - d, 0f, suspensionDistance);
            float rate = lastCompression < 0 ? 0 : (compression - lastCompression) / dt;
            lastCompression = compression;
            // Spring 35000 and damper 4500 are fixed, and they push from full extension:
            // compression 0.2 at rest gives 7000 N. Unity takes these values from
            // suspensionSpring, where they are the defaults, and pushes toward its targetPosition.
            float force = Math.Max(0f, 35000f * compression + 4500f * rate);   // spring and damper
            Vector3 point = anchor + down * d;
            body.AddForceAtPosition(Vector3.up * force, point, ForceMode.Force);
            hit = new WheelHit { collider = Physics.Ground, force = force };
        }

        /// <summary>Contact and tyre: the wheel never sinks below its travel, the side slip is taken out, brakes hold the roll.</summary>
        internal void Contact(Rigidbody body, float dt, int groundedCount)
        {
            if (!isGrounded) return;
            Vector3 anchor = transform.position, down = -transform.up;
            float d = anchor.y / -down.y;
            Vector3 point = anchor + down * d;
            float share = body.mass / Math.Max(1, groundedCount);
            float load = Math.Max(hit.force, share * 9.81f);
            // bottomed out: the wheel is a rigid contact
            float minD = radius;
            if (d < minD)
            {
                float vn = body.GetPointVelocity(point).y;
                float want = (minD - d) / dt * 0.2f;
                if (vn < want) body.ApplyPointVelocityChange(point, Vector3.up, want - vn);
                load = Math.Max(load, share * 9.81f);
            }
            Vector3 fwd = Forward(Vector3.up), side = Vector3.Cross(Vector3.up, fwd);
            // tyre forces act at the centre of mass height: they steer and stop the body without rolling it over
            Vector3 com = body.worldCenterOfMass, at = new Vector3(point.x, com.y, point.z);
            Vector3 pv = body.GetPointVelocity(at);
            // Grip is one fixed coefficient with no friction curves, and there is no motor torque.
            // Unity shapes tyre force with forwardFriction and sidewaysFriction and drives the
            // wheel with motorTorque.
            float mu = 1f;
            float vs = Vector3.Dot(pv, side);
            body.ApplyPointVelocityChange(at, side, -vs, mu * load * dt);
            float vl = Vector3.Dot(pv, fwd);
            float stop = Math.Abs(brakeTorque) / Math.Max(0.01f, radius) + 0.01f * load;   // brake plus a little rolling resistance
            stop = Math.Min(stop, mu * load);
            if (Math.Abs(vl) > 1e-4f) body.ApplyPointVelocityChange(at, fwd, -vl, stop * dt);
            hit = new WheelHit { collider = Physics.Ground, force = load };
        }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
        public Vector3 anchor { get; set; }
        internal virtual void Apply(Rigidbody body, float dt) { }
        /// <summary>
        /// Without a connected body, the other anchor is the world origin. Unity anchors such a
        /// joint at connectedAnchor, which by default is set to where the joint started.
        /// </summary>
        internal Vector3 OtherAnchor() => connectedBody != null ? connectedBody.transform.position : Vector3.zero;
    }
    /// <summary>Pulls the two anchors together when they are further apart than maxDistance.</summary>
    public class SpringJoint : Joint
    {
        public float spring { get; set; } = 10f;
        public float damper { get; set; } = 0.2f;
        public float minDistance { get; set; }
        public float maxDistance { get; set; }
        internal override void Apply(Rigidbody body, float dt)
        {
            Vector3 a = transform.TransformPoint(anchor), b = OtherAnchor(), d = b - a;
            float len = d.magnitude;
            if (len < 1e-6f) return;
            Vector3 n = d / len;
            float stretch = len > maxDistance ? len - maxDistance : len < minDistance ? len - minDistance : 0f;
            Vector3 rel = (connectedBody != null ? connectedBody.GetPointVelocity(b) : Vector3.zero) - body.GetPointVelocity(a);
            float f = spring * stretch + (stretch != 0f ? damper * Vector3.Dot(rel, n) : 0f);
            if (f == 0f) return;
            if (!body.isKinematic) body.AddForceAtPosition(n * f, a);
            if (connectedBody != null && !connectedBody.isKinematic) connectedBody.AddForceAtPosition(-n * f, b);
        }
    }

    public static class Physics
    {
        static Collider ground;
        /// <summary>The ground's collider: on a hidden object named "runway", layer 15 (the game's terrain layer).</summary>
        internal static Collider Ground
        {
            get
            {
                if (ground != null) return ground;
                var g = new GameObject("runway") { layer = 15 };
                EngineLoop.objects.Remove(g);   // not a scene object: survives scene loads, not in Find or the dump
                return ground = (Collider)g.AddComponentRaw(typeof(GroundCollider));
            }
        }
        static readonly HashSet<long> triggerPairs = new HashSet<long>();
        static readonly Dictionary<long, KeyValuePair<Collider, Collider>> pairColliders = new Dictionary<long, KeyValuePair<Collider, Collider>>();
        static readonly HashSet<Rigidbody> grounded = new HashSet<Rigidbody>();

        internal static void ResetState()
        {
            triggerPairs.Clear(); pairColliders.Clear(); grounded.Clear();
        }

        static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (GameObject go in EngineLoop.objects)
                if (!go.destroyed && go.IsLive)
                    foreach (Component c in go.comps) if (c is Collider col && col.enabled && !col.destroyed) list.Add(col);
            return list;
        }

        /// <summary>One fixed step: forces and wheels, velocities, contacts with the ground, positions, triggers.</summary>
        public static void Simulate(float dt)
        {
            if (dt <= 0f) return;
            var bodies = new List<Rigidbody>();
            foreach (GameObject go in EngineLoop.objects.ToArray())
                if (!go.destroyed && go.IsLive)
                    foreach (Component c in go.comps) if (c is Rigidbody rb && !rb.destroyed) bodies.Add(rb);
            var colliders = LiveColliders();
            var wheelsOf = new Dictionary<Rigidbody, List<WheelCollider>>();
            foreach (Collider c in colliders)
                if (c is WheelCollider wc && wc.attachedRigidbody is Rigidbody b)
                {
                    if (!wheelsOf.TryGetValue(b, out var l)) wheelsOf[b] = l = new List<WheelCollider>();
                    l.Add(wc);
                }
            foreach (Rigidbody rb in bodies) rb.BeginStep();
            foreach (Rigidbody rb in bodies)
            {
                if (rb.isKinematic) { rb.ClearForces(); continue; }
                foreach (Joint j in rb.GetComponents<Joint>()) j.Apply(rb, dt);
                if (wheelsOf.TryGetValue(rb, out var wheels))
                    foreach (WheelCollider w in wheels) w.Suspension(rb, dt);
            }
            foreach (Rigidbody rb in bodies)
            {
                if (rb.isKinematic) continue;
                rb.IntegrateVelocity(dt);
                if (wheelsOf.TryGetValue(rb, out var wheels))
                {
                    int n = wheels.Count(w => w.isGrounded);
                    foreach (WheelCollider w in wheels) w.Contact(rb, dt, n);
                    rb.Constrain();
                }
                // Solid colliders meet only the flat ground, so bodies pass through one another.
                // In Unity, non-trigger colliders collide with each other.
                GroundContact(rb, dt, colliders);
                rb.IntegratePosition(dt);
            }
            foreach (Rigidbody rb in bodies) rb.EndStep();
            Triggers(colliders);
        }

        // A body whose solid colliders reach below the ground collides with it (OnCollisionEnter/Stay/Exit).
        static void GroundContact(Rigidbody rb, float dt, List<Collider> colliders)
        {
            Collider lowest = null; float minY = float.PositiveInfinity;
            foreach (Collider c in colliders)
            {
                if (c.isTrigger || c is WheelCollider || c is GroundCollider || c.attachedRigidbody != rb) continue;
                float y = c.bounds.min.y;
                if (y < minY) { minY = y; lowest = c; }
            }
            bool touching = lowest != null && rb.detectCollisions && minY + rb.velocity.y * dt <= 0.001f;
            if (touching)
            {
                var col = new Collision { collider = Ground };
                // A body locked in height stays where it is, as its constraints say.
                if (minY < 0f && (rb.constraints & RigidbodyConstraints.FreezePositionY) == 0) { rb.transform.position += Vector3.up * -minY; minY = 0f; }
                float land = -minY / dt;   // the speed that brings the lowest point onto the ground in this step
                Vector3 v = rb.velocity;
                if (v.y < land) v.y = land;
                Vector3 h = new Vector3(v.x, 0f, v.z);
                float slow = 0.6f * 9.81f * dt;   // sliding friction
                rb.velocity = new Vector3(0f, v.y, 0f) + (h.magnitude > slow ? h - h.normalized * slow : Vector3.zero);
                rb.Constrain();
                rb.angularVelocity *= Math.Max(0f, 1f - 2f * dt);
                bool first = grounded.Add(rb);
                Send(rb.gameObject, lowest.gameObject, first ? "OnCollisionEnter" : "OnCollisionStay", col);
            }
            else if (grounded.Remove(rb))
                Send(rb.gameObject, null, "OnCollisionExit", new Collision { collider = Ground });
        }

        static void Send(GameObject a, GameObject b, string message, object arg)
        {
            if (a != null && !a.destroyed) a.Deliver(message, arg);
            if (b != null && b != a && !b.destroyed) b.Deliver(message, arg);
        }

        static long Key(Collider a, Collider b) => ((long)Math.Min(a.instanceId, b.instanceId) << 32) | (uint)Math.Max(a.instanceId, b.instanceId);

        // Triggers: a trigger collider and another collider whose bounds overlap, one of them on a rigid body.
        static void Triggers(List<Collider> colliders)
        {
            var now = new HashSet<long>();
            var cols = colliders.Where(c => !(c is WheelCollider) && !(c is GroundCollider)).ToArray();
            var bounds = cols.Select(c => c.bounds).ToArray();
            var bodies = cols.Select(c => c.attachedRigidbody).ToArray();
            for (int i = 0; i < cols.Length; i++)
                for (int j = 0; j < cols.Length; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (!a.isTrigger || j == i || b.isTrigger && j < i) continue;   // each pair once, a trigger first
                    if (bodies[i] == null && bodies[j] == null || bodies[i] == bodies[j]) continue;
                    // Overlap is tested on world axis-aligned bounds, so a rotated box triggers
                    // wherever its bounding box reaches. Unity tests the colliders' actual shapes.
                    if (!bounds[i].Intersects(bounds[j])) continue;
                    long k = Key(a, b);
                    now.Add(k);
                    pairColliders[k] = new KeyValuePair<Collider, Collider>(a, b);
                    bool enter = !triggerPairs.Contains(k);
                    TriggerMessage(a, b, bodies[i], bodies[j], enter ? "OnTriggerEnter" : "OnTriggerStay");
                }
            foreach (long k in triggerPairs)
                if (!now.Contains(k) && pairColliders.TryGetValue(k, out var p) && p.Key && p.Value && p.Key.Live && p.Value.Live)
                    TriggerMessage(p.Key, p.Value, p.Key.attachedRigidbody, p.Value.attachedRigidbody, "OnTriggerExit");
            foreach (long k in triggerPairs.ToArray()) if (!now.Contains(k)) pairColliders.Remove(k);
            triggerPairs.Clear();
            triggerPairs.UnionWith(now);
        }

        static void TriggerMessage(Collider a, Collider b, Rigidbody ra, Rigidbody rb, string message)
        {
            a.gameObject.Deliver(message, b);
            if (ra != null && ra.gameObject != a.gameObject) ra.gameObject.Deliver(message, b);
            b.gameObject.Deliver(message, a);
            if (rb != null && rb.gameObject != b.gameObject) rb.gameObject.Deliver(message, a);
        }

        // ---- queries
        internal static bool RayCollider(Collider c, Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            if (c is GroundCollider)
            {
                if (ray.origin.y < 0f || ray.direction.y >= 0f) return false;
                float t = ray.origin.y / -ray.direction.y;
                if (t > maxDistance) return false;
                hit = new RaycastHit { point = ray.GetPoint(t), distance = t, collider = c };
                return true;
            }
            // Rays test the world axis-aligned bounds, so the hit point lies on that box rather
            // than on the collider's shape as it does in Unity.
            if (!c.bounds.IntersectRay(ray, out float dist) || dist > maxDistance) return false;
            hit = new RaycastHit { point = ray.GetPoint(dist), distance = dist, collider = c };
            return true;
        }

        /// <summary>The nearest hit along the ray (triggers count; wheels do not).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            var cols = LiveColliders();
            cols.Add(Ground);
            bool found = false;
            hit = default(RaycastHit);
            foreach (Collider c in cols)
            {
                if (c is WheelCollider || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (RayCollider(c, ray, maxDistance, out RaycastHit h) && (!found || h.distance < hit.distance)) { hit = h; found = true; }
            }
            return found;
        }
    }
}
