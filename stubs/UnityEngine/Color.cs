// Stand-in for the Unity engine's Color and Rect (the engine itself is not rebuilt).
using System;

namespace UnityEngine
{
    /// <summary>An RGBA colour, components 0..1.</summary>
    [Serializable]
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f) { }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
        /// <summary>
        /// Unlike Unity's Color, this stub declares no == or != operator, so colours can be
        /// compared only through Equals.
        /// </summary>
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }

    }

    /// <summary>A 2D rectangle: x, y, width, height.</summary>
    [Serializable]
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public static bool operator ==(Rect p, Rect q) { return p.x == q.x && p.y == q.y && p.width == q.width && p.height == q.height; }
        public static bool operator !=(Rect p, Rect q) { return !(p == q); }
        public override bool Equals(object o) { return o is Rect && this == (Rect)o; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ width.GetHashCode() ^ (height.GetHashCode() >> 2); }
    }
}
