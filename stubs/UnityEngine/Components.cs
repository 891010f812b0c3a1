// Stand-in for the Unity engine, written for this project: drawing kept as state only, the grid and the UI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Material
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material { color = Color.white };
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    // A blank placeholder: the game's art is not part of its scripts.
    public class Sprite : Object
    {
    }

    public class Animator : Component
    {
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
        }

        public static int StringToHash(string name)
        {
            int hash = -2128831035;
            foreach (char c in name)
            {
                hash = (hash ^ c) * 16777619;
            }
            return hash;
        }
    }

    // A rectangular grid of cellSize whose cell (0, 0) starts at the world's origin.
    public class GridLayout : Component
    {
        public Vector3 cellSize = new Vector3(1, 1, 0);

        public Vector3Int WorldToCell(Vector3 position)
        {
            return new Vector3Int(Mathf.FloorToInt(position.x / cellSize.x), Mathf.FloorToInt(position.y / cellSize.y), 0);
        }

        public Vector3 CellToWorld(Vector3Int cell)
        {
            return new Vector3(cell.x * cellSize.x, cell.y * cellSize.y, 0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            internal void Invoke()
            {
                listeners.ForEach(call => call());
            }
        }
    }
}
