// Stand-in for the Unity engine's 2D physics: bodies move under gravity and velocity each fixed step; a circle
// collider on a moving body that touches a box, edge or circle collider is pushed out and gets OnCollisionEnter2D
// (Stay, Exit), or OnTriggerEnter2D (Stay, Exit) where either collider is a trigger, with the contact point and
// normal. No more than that.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        const float contactOffset = 0.01f;

        internal static void Simulate(float dt)
        {
            List<Collider2D> colliders = UnityHost.All<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var events = new List<(Collider2D self, Collider2D other, Vector2 point, Vector2 normal)>();

            foreach (Rigidbody2D body in UnityHost.All<Rigidbody2D>())
            {
                // A kinematic body here only turns by its angularVelocity and is never moved by
                // its velocity, whereas Unity also moves a kinematic Rigidbody2D by its velocity.
                if (body.isKinematic)
                {
                    body.transform.Rotate(0, 0, body.angularVelocity * dt);
                    continue;
                }
                body.velocity += gravity * body.gravityScale * dt;
                // Only circle colliders on a moving body are tested, so a box or edge collider on
                // a moving body never collides here, unlike Unity, where every collider shape on a
                // body takes part.
                List<CircleCollider2D> circles = colliders.OfType<CircleCollider2D>().Where(c => c.attachedRigidbody == body).ToList();
                float radius = circles.Count > 0 ? circles.Min(c => c.WorldRadius) : 1f;
                Vector2 move = body.velocity * dt;
                int steps = Math.Max(1, (int)Math.Ceiling(move.magnitude / Math.Max(0.05f, radius * 0.5f)));
                for (int s = 0; s < steps; s++)
                {
                    body.transform.position += (Vector3)(body.velocity * dt / steps);
                    foreach (CircleCollider2D circle in circles)
                        foreach (Collider2D other in colliders)
                        {
                            if (other.attachedRigidbody == body || !other.enabled || !circle.enabled) continue;
                            if (!other.Closest(circle.WorldCenter, out Vector2 point, out Vector2 normal, out float distance)) continue;
                            float r = circle.WorldRadius;
                            if (distance > r + contactOffset) continue;
                            var pair = (circle, other);
                            if (!circle.isTrigger && !other.isTrigger)
                            {
                                if (distance < r) body.transform.position += (Vector3)(normal * (r - distance));
                                float vn = Vector2.Dot(body.velocity, normal);
                                if (vn < 0)
                                {
                                    // Only the other collider's bounciness is used and no friction
                                    // is applied, whereas Unity combines both colliders' materials
                                    // and applies friction.
                                    float bounce = other.sharedMaterial != null ? other.sharedMaterial.bounciness : 0f;
                                    body.velocity -= (1f + bounce) * vn * normal;
                                }
                            }
                            if (now.Add(pair)) events.Add((circle, other, point, normal));
                        }
                }
            }

            foreach (var e in events)
            {
                bool trigger = e.self.isTrigger || e.other.isTrigger;
                string phase = touching.Contains((e.self, e.other)) ? "Stay2D" : "Enter2D";
                Deliver(e.self, e.other, trigger, phase, e.point, e.normal);
            }
            foreach (var pair in touching)
                if (!now.Contains(pair) && pair.Item1 && pair.Item2)
                    Deliver(pair.Item1, pair.Item2, pair.Item1.isTrigger || pair.Item2.isTrigger, "Exit2D", Vector2.zero, Vector2.zero);
            touching = now;
        }

        static void Deliver(Collider2D self, Collider2D other, bool trigger, string phase, Vector2 point, Vector2 normal)
        {
            if (trigger)
            {
                UnityHost.SendToObject(self.gameObject, "OnTrigger" + phase, other);
                UnityHost.SendToObject(other.gameObject, "OnTrigger" + phase, self);
            }
            else
            {
                var contact = new[] { new ContactPoint2D { point = point, normal = normal } };
                UnityHost.SendToObject(self.gameObject, "OnCollision" + phase, new Collision2D { collider = other, contacts = contact });
                var reverse = new[] { new ContactPoint2D { point = point, normal = -normal } };
                UnityHost.SendToObject(other.gameObject, "OnCollision" + phase, new Collision2D { collider = self, contacts = reverse });
            }
        }
    }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness;
    }

    public class PhysicMaterial : Object { }

    public struct ContactPoint2D
    {
        public Vector2 point;
        public Vector2 normal;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public ContactPoint2D[] contacts;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float angularVelocity;
        public bool isKinematic;
        public bool freezeRotation;

        public Vector2 position { get { return transform.position; } set { transform.position = value; } }

        /// <summary>
        /// The body jumps to the target at once in this stub, whereas Unity moves it there during
        /// the next physics step.
        /// </summary>
        public void MovePosition(Vector2 target)
        {
            transform.position = new Vector3(target.x, target.y, transform.position.z);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        /// <summary>The closest point of this collider to p, the normal from it towards p, and the distance.</summary>
        internal abstract bool Closest(Vector2 p, out Vector2 point, out Vector2 normal, out float distance);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override bool Closest(Vector2 p, out Vector2 point, out Vector2 normal, out float distance)
        {
            Vector3 local = transform.InverseTransformPoint(p);
            Vector3 scale = transform.lossyScale;
            float hx = size.x * 0.5f, hy = size.y * 0.5f;
            float lx = local.x - offset.x, ly = local.y - offset.y;
            float cx = Mathf.Clamp(lx, -hx, hx), cy = Mathf.Clamp(ly, -hy, hy);
            bool inside = cx == lx && cy == ly;
            if (inside)
            {
                // Push out through the nearest face, measured in world units.
                float dx = (hx - Math.Abs(lx)) * Math.Abs(scale.x), dy = (hy - Math.Abs(ly)) * Math.Abs(scale.y);
                if (dx < dy) cx = lx >= 0 ? hx : -hx; else cy = ly >= 0 ? hy : -hy;
            }
            point = transform.TransformPoint(new Vector3(cx + offset.x, cy + offset.y, local.z));
            Vector2 d = p - point;
            distance = d.magnitude;
            if (inside)
            {
                normal = distance > 1e-6f ? -d / distance : Vector2.up;
                distance = -distance;
            }
            else normal = distance > 1e-6f ? d / distance : Vector2.up;
            return true;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal Vector2 WorldCenter => transform.TransformPoint(offset);
        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }

        internal override bool Closest(Vector2 p, out Vector2 point, out Vector2 normal, out float distance)
        {
            Vector2 d = p - WorldCenter;
            float m = d.magnitude;
            normal = m > 1e-6f ? d / m : Vector2.up;
            point = WorldCenter + normal * WorldRadius;
            distance = m - WorldRadius;
            return true;
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        internal override bool Closest(Vector2 p, out Vector2 point, out Vector2 normal, out float distance)
        {
            point = Vector2.zero; normal = Vector2.up; distance = float.MaxValue;
            for (int i = 0; i + 1 < points.Length; i++)
            {
                Vector2 a = transform.TransformPoint(points[i] + offset), b = transform.TransformPoint(points[i + 1] + offset);
                Vector2 ab = b - a;
                float t = ab.sqrMagnitude > 0 ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / ab.sqrMagnitude) : 0;
                Vector2 c = a + ab * t;
                float dist = (p - c).magnitude;
                if (dist < distance) { distance = dist; point = c; normal = dist > 1e-6f ? (p - c) / dist : new Vector2(-ab.y, ab.x).normalized; }
            }
            return points.Length > 1;
        }
    }
}
