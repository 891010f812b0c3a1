// Stand-in for the Unity engine, written for this project: 2D bodies, box colliders, contacts and line casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public Vector2 position { get { return transform.position; } }

        public void MovePosition(Vector2 position)
        {
            // The body moves at once here, whereas Unity applies MovePosition during the next
            // physics step.
            transform.position = position;
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    // A box of size around its object's position.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }

        // The fraction of the segment from start to end at which it enters the box, or 2 where it misses.
        internal float Entry(Vector2 start, Vector2 end)
        {
            Vector3 centre = transform.position;
            float enter = 0, leave = 1;
            Slab(start.x, end.x - start.x, centre.x, size.x / 2, ref enter, ref leave);
            Slab(start.y, end.y - start.y, centre.y, size.y / 2, ref enter, ref leave);
            return enter <= leave ? enter : 2;
        }

        static void Slab(float start, float delta, float centre, float half, ref float enter, ref float leave)
        {
            if (delta == 0)
            {
                enter = Math.Abs(start - centre) < half ? enter : 2;
                return;
            }
            float near = (centre - half - start) / delta, far = (centre + half - start) / delta;
            enter = Math.Max(enter, Math.Min(near, far));
            leave = Math.Min(leave, Math.Max(near, far));
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(Host.layers, layerName);
        }
    }

    public static class Physics2D
    {
        static readonly HashSet<int> ignored = new HashSet<int>();
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add(layer1 * 32 + layer2);
            ignored.Add(layer2 * 32 + layer1);
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = 2;
            foreach (BoxCollider2D box in Host.Components<BoxCollider2D>().FindAll(box => (layerMask & 1 << box.gameObject.layer) != 0))
            {
                float entry = box.Entry(start, end);
                if (entry < nearest)
                {
                    nearest = entry;
                    hit.collider = box;
                }
            }
            return hit;
        }

        // The physics step: bodies move by their velocity, then the pairs that start, go on or stop touching hear of it.
        internal static void Step()
        {
            foreach (Rigidbody2D body in Host.Components<Rigidbody2D>())
            {
                // Only velocity moves bodies here, with no gravity, mass or drag, while Unity's
                // dynamic bodies fall under gravity by default.
                body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
            }
            List<BoxCollider2D> boxes = Host.Components<BoxCollider2D>();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    // Any two boxes can touch here even when neither object has a Rigidbody2D,
                    // which Unity needs before it reports a contact.
                    if (a.gameObject != b.gameObject && !ignored.Contains(a.gameObject.layer * 32 + b.gameObject.layer) && a.Overlaps(b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                // Solid boxes only get OnCollisionEnter2D and are never pushed apart; Unity also
                // separates them and sends OnCollisionStay2D and OnCollisionExit2D.
                if (!touching.Contains((a, b)))
                {
                    Tell(a, b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
                }
                else if (trigger)
                {
                    Tell(a, b, "OnTriggerStay2D");
                }
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in touching)
            {
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger))
                {
                    Tell(a, b, "OnTriggerExit2D");
                }
            }
            touching = now;
        }

        static void Tell(BoxCollider2D a, BoxCollider2D b, string message)
        {
            bool collision = message == "OnCollisionEnter2D";
            foreach (MonoBehaviour script in a.gameObject.components.OfType<MonoBehaviour>())
            {
                Host.Send(script, message, collision ? new Collision2D { collider = b } : (object)b);
            }
            foreach (MonoBehaviour script in b.gameObject.components.OfType<MonoBehaviour>())
            {
                Host.Send(script, message, collision ? new Collision2D { collider = a } : (object)a);
            }
        }
    }
}
