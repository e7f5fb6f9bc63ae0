// Stand-ins for Unity's small asset types: Material, Shader, Font, AnimationClip, AudioClip,
// RuntimeAnimatorController, Mesh, PhysicsMaterial2D. Blank holders of the values set on them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        [SerializeField] private Shader m_Shader;
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private Texture m_MainTexture;
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material()
        {
        }

        public Material(Shader shader)
        {
            m_Shader = shader;
        }

        public Material(Material source)
        {
            if (source != null)
            {
                m_Shader = source.m_Shader;
                m_Color = source.m_Color;
                m_MainTexture = source.m_MainTexture;
                foreach (KeyValuePair<string, object> p in source.properties)
                    properties[p.Key] = p.Value;
                name = source.name;
            }
        }

        public Shader shader { get { return m_Shader; } set { m_Shader = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
        public Texture mainTexture { get { return m_MainTexture; } set { m_MainTexture = value; } }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public int renderQueue { get; set; } = 2000;

        public void SetFloat(string name, float value) { properties[name] = value; }
        public float GetFloat(string name) { object v; return properties.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
        public void SetInt(string name, int value) { properties[name] = value; }
        public int GetInt(string name) { object v; return properties.TryGetValue(name, out v) && v is int ? (int)v : 0; }
        public void SetColor(string name, Color value) { if (name == "_Color") m_Color = value; properties[name] = value; }
        public Color GetColor(string name) { object v; return name == "_Color" ? m_Color : properties.TryGetValue(name, out v) && v is Color ? (Color)v : Color.clear; }
        public void SetVector(string name, Vector4 value) { properties[name] = value; }
        public Vector4 GetVector(string name) { object v; return properties.TryGetValue(name, out v) && v is Vector4 ? (Vector4)v : Vector4.zero; }
        public void SetTexture(string name, Texture value) { if (name == "_MainTex") m_MainTexture = value; properties[name] = value; }
        public Texture GetTexture(string name) { object v; return name == "_MainTex" ? m_MainTexture : properties.TryGetValue(name, out v) ? v as Texture : null; }
        public bool HasProperty(string name) { return properties.ContainsKey(name) || name == "_Color" || name == "_MainTex"; }
        public void EnableKeyword(string keyword) { properties["keyword:" + keyword] = true; }
        public void DisableKeyword(string keyword) { properties.Remove("keyword:" + keyword); }
        public bool IsKeywordEnabled(string keyword) { return properties.ContainsKey("keyword:" + keyword); }
    }

    public sealed class Shader : Object
    {
        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }

        public static int PropertyToID(string name)
        {
            return name == null ? 0 : name.GetHashCode();
        }
    }

    public sealed class Font : Object
    {
        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }

        public int fontSize { get; set; }
        public bool dynamic { get { return true; } }
    }

    public sealed class AnimationClip : Object
    {
        [SerializeField] private float m_Length;

        // The clip's length in seconds; 0 for a blank clip (the host may set it).
        public float length
        {
            get { return m_Length; }
            set { m_Length = value; }
        }

        public float frameRate { get; set; } = 60f;
        public bool legacy { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public sealed class AudioClip : Object
    {
        [SerializeField] private float m_Length;

        public float length { get { return m_Length; } set { m_Length = value; } }
        public int samples { get; set; }
        public int channels { get; set; } = 1;
        public int frequency { get; set; } = 44100;
    }

    public class RuntimeAnimatorController : Object
    {
        [SerializeField] private AnimationClip[] m_AnimationClips = new AnimationClip[0];

        public AnimationClip[] animationClips
        {
            get { return m_AnimationClips; }
            set { m_AnimationClips = value ?? new AnimationClip[0]; }
        }
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
            uv = new Vector2[0];
            colors = new Color[0];
        }

        public void RecalculateBounds()
        {
        }
    }
}
