// Stand-in for UnityEngine's 2D physics: bodies, box and circle colliders (as boxes), contacts and the collision message.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        Vector2 v;
        RigidbodyType2D type;
        internal bool sleeping;

        public float gravityScale = 1;

        /// <summary>
        /// A body made kinematic loses its velocity.
        /// </summary>
        public RigidbodyType2D bodyType
        {
            get { return type; }
            set
            {
                if (value == RigidbodyType2D.Kinematic && type != value)
                    v = new Vector2(0, 0);
                type = value;
            }
        }

        public Vector2 velocity
        {
            get { return v; }
            set { v = value; sleeping = false; }
        }

        public void Sleep()
        {
            sleeping = true;
        }
    }

    public class Collider2D : Behaviour
    {
        internal virtual Vector2 HalfSize
        {
            get { return new Vector2(0.5f, 0.5f); }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 HalfSize
        {
            get { return new Vector2(size.x * Math.Abs(transform.localScale.x), size.y * Math.Abs(transform.localScale.y)) * 0.5f; }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        /// <summary>
        /// The circle is tested as its bounding box, so its corners collide; Unity tests the round
        /// shape.
        /// </summary>
        internal override Vector2 HalfSize
        {
            get { return new Vector2(radius * Math.Abs(transform.localScale.x), radius * Math.Abs(transform.localScale.y)); }
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
        public ContactPoint2D[] contacts;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static readonly HashSet<(Collider2D, Collider2D)> ignoredPairs = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            var key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore)
                ignoredLayers.Add(key);
            else
                ignoredLayers.Remove(key);
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignoredPairs.Add((collider1, collider2));
            ignoredPairs.Add((collider2, collider1));
        }

        internal static void Clear()
        {
            ignoredLayers.Clear();
            ignoredPairs.Clear();
            touching.Clear();
        }

        static bool Moves(Rigidbody2D body)
        {
            return body != null && body.bodyType == RigidbodyType2D.Dynamic;
        }

        internal static void Step(float dt)
        {
            foreach (Component c in Engine.components.ToArray())
                if (c is Rigidbody2D body && body.gameObject.activeInHierarchy && !body.sleeping && body.bodyType != RigidbodyType2D.Static)
                {
                    if (body.bodyType == RigidbodyType2D.Dynamic)
                        body.velocity = body.velocity + gravity * (body.gravityScale * dt);
                    body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
                }
            var colliders = Engine.components.FindAll(c => c is Collider2D col && col.enabled && c.gameObject.activeInHierarchy).ConvertAll(c => (Collider2D)c);
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D, Vector2)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = a.GetComponent<Rigidbody2D>(), rb = b.GetComponent<Rigidbody2D>();
                    if (a.gameObject == b.gameObject || !Moves(ra) && !Moves(rb) || ignoredPairs.Contains((a, b))
                        || ignoredLayers.Contains((Math.Min(a.gameObject.layer, b.gameObject.layer), Math.Max(a.gameObject.layer, b.gameObject.layer))))
                        continue;
                    Vector2 pa = a.transform.position, pb = b.transform.position, ha = a.HalfSize, hb = b.HalfSize;
                    // Overlap is measured between axis-aligned boxes and ignores rotation, which
                    // Unity takes into account.
                    float dx = ha.x + hb.x - Math.Abs(pa.x - pb.x), dy = ha.y + hb.y - Math.Abs(pa.y - pb.y);
                    if (dx < -1e-4f || dy < -1e-4f)
                        continue;
                    // The normal points from b toward a along the axis of least overlap.
                    Vector2 n = dx < dy ? new Vector2(pa.x >= pb.x ? 1 : -1, 0) : new Vector2(0, pa.y >= pb.y ? 1 : -1);
                    float depth = Math.Min(dx, dy);
                    // Only a lone dynamic body is pushed out; two overlapping dynamic bodies stay
                    // overlapped here, while Unity separates them.
                    if (depth > 0 && Moves(ra) != Moves(rb))
                    {
                        if (Moves(ra))
                            a.transform.position = a.transform.position + (Vector3)(n * depth);
                        else
                            b.transform.position = b.transform.position - (Vector3)(n * depth);
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    Reflect(ra, n);
                    Reflect(rb, -n);
                    entered.Add((a, b, n));
                }
            touching = now;
            // A contact whose collider an earlier message turned off or destroyed is not reported.
            foreach (var (a, b, n) in entered)
            {
                if (!a.enabled || !b.enabled || a.gameObject.destroyed || b.gameObject.destroyed)
                    continue;
                Notify(a, b, n);
                Notify(b, a, -n);
            }
        }

        /// <summary>
        /// Mirrors the inward velocity in full, as if every body had bounciness 1 and no friction;
        /// Unity's default material does not bounce.
        /// </summary>
        static void Reflect(Rigidbody2D body, Vector2 n)
        {
            float into = body == null ? 0 : body.velocity.x * n.x + body.velocity.y * n.y;
            if (Moves(body) && into < 0)
                body.velocity = body.velocity - n * (2 * into);
        }

        /// <summary>
        /// Only the enter message exists in this stub; Unity also sends OnCollisionStay2D and
        /// OnCollisionExit2D.
        /// </summary>
        static void Notify(Collider2D receiver, Collider2D other, Vector2 normal)
        {
            var collision = new Collision2D { gameObject = other.gameObject, collider = other, contacts = new[] { new ContactPoint2D { normal = normal } } };
            foreach (Component c in receiver.gameObject.components.ToArray())
                if (c is MonoBehaviour m && m.awakened)
                    Engine.Send(m, "OnCollisionEnter2D", collision);
        }
    }
}
