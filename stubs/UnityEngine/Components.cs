// A stand-in for the Unity engine: the camera, renderers, colliders and UI text that the scripts use, written from their calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Orthographic: it sees orthographicSize up and down from its centre, aspect times that to either side.
    public class Camera : Component
    {
        public float orthographicSize = 5, aspect = 1;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var d = position - transform.position;
            return new Vector3(d.x / (2 * orthographicSize * aspect) + 0.5f, d.y / (2 * orthographicSize) + 0.5f, d.z);
        }

        internal bool Sees(Vector3 position)
        {
            var p = WorldToViewportPoint(position);
            return p.x >= 0 && p.x <= 1 && p.y >= 0 && p.y <= 1;
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        [NonSerialized] internal bool visible;
    }

    public class Material : Object
    {
        internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var offset) ? offset : new Vector2();
    }

    public class CircleCollider2D : Component
    {
        public float radius = 0.5f;
        internal float worldRadius => radius * Math.Abs(transform.lossyScale.x);
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public ContactPoint2D[] contacts { get; }

        internal Collision2D(GameObject other, Vector2 normal)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint2D { normal = normal } };
        }
    }
}

namespace UnityEngine.UI
{
    // Each change of text is printed: it is what the player reads on the screen.
    public class Text : Component
    {
        string shown = "";
        public Color color = new Color(1, 1, 1, 1);

        public string text
        {
            get => shown;
            set
            {
                if (value != shown && !transform.root.gameObject.prefab) Engine.Print(gameObject.name, value);
                shown = value;
            }
        }
    }
}
