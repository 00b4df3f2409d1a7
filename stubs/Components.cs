// Stand-in for the Unity engine's built-in components (colliders, rigidbody, renderers, materials,
// camera, audio), written from what the game's scripts call. It draws nothing and plays no sound.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// A box, axis-aligned around its centre: center is in local space and carried by the
    /// transform; rotation does not turn the box.
    /// </summary>
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        internal abstract Vector3 Extents();

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.position + transform.rotation * center;
            min = c - Extents();
            max = c + Extents();
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 Extents() { return size * 0.5f; }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;

        internal override Vector3 Extents() { return new Vector3(radius, Math.Max(height / 2, radius), radius); }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [NonSerialized] Material[] own;

        /// <summary>
        /// This renderer's own materials, made on first use.
        /// </summary>
        public Material[] materials
        {
            get
            {
                if (own == null)
                    own = new[] { new Material() };
                return own;
            }
        }

        public Material material { get { return materials[0]; } }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    /// <summary>
    /// Keeps the values set on it, readable back by name.
    /// </summary>
    public class Material
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetColor(string name, Color value) { values[name] = value; }
        public void SetVector(string name, Vector4 value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public Color GetColor(string name) { object v; return values.TryGetValue(name, out v) ? (Color)v : default(Color); }
        public Vector4 GetVector(string name) { object v; return values.TryGetValue(name, out v) ? (Vector4)v : default(Vector4); }
        public float GetFloat(string name) { object v; return values.TryGetValue(name, out v) ? (float)v : 0; }

        public override string ToString()
        {
            StringBuilder s = new StringBuilder();
            foreach (KeyValuePair<string, object> v in values)
                s.Append(v.Key).Append(" = ").Append(v.Value).Append("; ");
            return s.ToString();
        }
    }

    public class Camera : Behaviour
    {
    }

    public class AudioClip
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        [NonSerialized] public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }
}
