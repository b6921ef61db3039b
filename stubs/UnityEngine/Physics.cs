// Stand-in for the Unity engine's simple 2D physics: bodies move by their velocity and gravity, and
// colliders that start to overlap send OnCollisionEnter2D. No collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        Vector2 v, force;
        bool asleep;
        float stillTime;

        public float angularVelocity;
        public bool isKinematic;
        public bool fixedAngle;
        public float gravityScale = 1;

        public Vector2 velocity
        {
            get { return v; }
            set { v = value; asleep = false; }
        }

        public void AddForce(Vector2 f)
        {
            force += f;
            asleep = false;
        }

        /// <summary>Asleep once its speed has stayed under 0.01 for half a second.</summary>
        public bool IsSleeping() { return asleep; }

        internal void Step(float dt)
        {
            // A kinematic body stands still here whatever its velocity; Unity moves kinematic
            // bodies by their velocity and only skips forces and gravity.
            if (isKinematic || asleep) return;
            v += (force + new Vector2(0, -9.81f * gravityScale)) * dt;
            force = Vector2.zero;
            transform.position += (Vector3)(v * dt);
            if (!fixedAngle) transform.rotation = transform.rotation * Quaternion.Euler(0, 0, angularVelocity * dt);
            stillTime = v.magnitude < 0.01f && Math.Abs(angularVelocity) < 2 ? stillTime + dt : 0;
            if (stillTime >= 0.5f)
            {
                asleep = true;
                v = Vector2.zero;
                angularVelocity = 0;
            }
        }
    }

    public abstract class Collider2D : Behaviour
    {
        /// <summary>Centre, half size of the box part and radius of the round part, in the world.</summary>
        internal abstract void Shape(out Vector2 centre, out Vector2 half, out float radius);

        internal static bool Touch(Vector2 ca, Vector2 ha, float ra, Vector2 cb, Vector2 hb, float rb)
        {
            float dx = Math.Abs(ca.x - cb.x) - ha.x - hb.x, dy = Math.Abs(ca.y - cb.y) - ha.y - hb.y, r = ra + rb;
            if (r == 0) return dx < 0 && dy < 0;
            dx = Math.Max(dx, 0);
            dy = Math.Max(dy, 0);
            return dx * dx + dy * dy < r * r;
        }

        internal bool OverlapPoint(Vector2 point)
        {
            Shape(out Vector2 c, out Vector2 h, out float r);
            return Touch(c, h, r, point, Vector2.zero, 0);
        }

        internal bool Overlaps(Collider2D other)
        {
            Shape(out Vector2 ca, out Vector2 ha, out float ra);
            other.Shape(out Vector2 cb, out Vector2 hb, out float rb);
            return Touch(ca, ha, ra, cb, hb, rb);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override void Shape(out Vector2 centre, out Vector2 half, out float r)
        {
            Vector3 s = transform.lossyScale;
            centre = transform.position;
            half = Vector2.zero;
            r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override void Shape(out Vector2 centre, out Vector2 half, out float r)
        {
            Vector3 s = transform.lossyScale;
            centre = transform.position;
            // Axis-aligned: the object's rotation is ignored, whereas Unity turns the box with its
            // transform.
            half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            r = 0;
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
        }

        static bool Moving(GameObject go)
        {
            Rigidbody2D body = go.GetComponent<Rigidbody2D>();
            return body != null && !body.isKinematic;
        }

        /// <summary>Moves the bodies, then sends OnCollisionEnter2D for each pair that starts to overlap.</summary>
        internal static void Step(float dt)
        {
            List<GameObject> live = Engine.Live();
            foreach (Rigidbody2D body in live.SelectMany(o => o.GetComponents<Rigidbody2D>()).ToList()) body.Step(dt);
            List<Collider2D> colliders = live.SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    GameObject ga = a.gameObject, gb = b.gameObject;
                    if (ga == gb || ignored.Contains((Math.Min(ga.layer, gb.layer), Math.Max(ga.layer, gb.layer)))) continue;
                    // Only a body on the collider's own object counts; Unity also lets a collider
                    // move with a Rigidbody2D on a parent.
                    if (!(Moving(ga) || Moving(gb)) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // The contact is the midpoint of the two objects' positions, not a point where
                    // the shapes meet as in Unity.
                    Vector2 point = (ga.transform.position + gb.transform.position) / 2;
                    var contact = new[] { new ContactPoint2D { point = point } };
                    Engine.Send(ga, "OnCollisionEnter2D", new Collision2D { gameObject = gb, contacts = contact });
                    Engine.Send(gb, "OnCollisionEnter2D", new Collision2D { gameObject = ga, contacts = contact });
                }
            touching = now;
        }
    }
}
