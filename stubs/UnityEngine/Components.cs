// Stand-in for the Unity engine (UnityEngine): the built-in components the game uses.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Light : Component
    {
        public float intensity { get; set; } = 1f;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;

        internal override string Describe() { return enabled ? "color=" + color : "hidden"; }
    }

    public class Camera : Component
    {
        /// <summary>The screen centre is the world origin, one unit a pixel.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z);
        }
    }

    public class AudioSource : Component
    {
        public float clipLength = 0.3f;
        private float m_end = -1f;

        /// <summary>Until stopped or its clip length has passed.</summary>
        public bool isPlaying { get { return Time.time < m_end; } }

        public void Play()
        {
            m_end = Time.time + clipLength;
            Console.WriteLine("sound " + gameObject.name);
        }

        public void Stop() { m_end = -1f; }
    }

    public class Texture : Object
    {
    }

    /// <summary>Holds the downloaded bytes; nothing is decoded.</summary>
    public class Texture2D : Texture
    {
        internal readonly byte[] data;

        internal Texture2D(byte[] data) { this.data = data; }
    }
}
