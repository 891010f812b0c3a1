// Stand-in for the Unity engine, written for this project: 2D bodies, box colliders, contacts and line casts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public Vector2 position { get { return transform.position; } }

        public void MovePosition(Vector2 position)
        {
            transform.position = position;
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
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

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add(layer1 * 32 + layer2);
            ignored.Add(layer2 * 32 + layer1);
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            return new RaycastHit2D();
        }

        // The physics step: bodies move by their velocity.
        internal static void Step()
        {
            foreach (GameObject o in Host.objects.FindAll(o => o.activeSelf && o.GetComponent<Rigidbody2D>() != null))
            {
                o.transform.position += (Vector3)(o.GetComponent<Rigidbody2D>().velocity * Time.fixedDeltaTime);
            }
        }
    }
}
