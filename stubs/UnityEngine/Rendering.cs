// Stand-in for the Unity engine: what only shows. Renderer, Material, Shader, textures (blank; a PNG of no bytes),
// Font, Light, Camera (a simple perspective projection), ParticleSystem, TextMesh,
// GUIText, RenderSettings and Gizmos: plain fields and no-ops.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12 }

    public class Texture : Object
    {
        internal int m_width = 64, m_height = 64;
        public int width { get { return m_width; } }
        public int height { get { return m_height; } }
    }

    public class Texture2D : Texture
    {
        public TextureFormat format = TextureFormat.RGBA32;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_width = Math.Max(0, width); m_height = Math.Max(0, height);
            this.format = format;
        }

        /// <summary>
        /// SetPixel and Apply do nothing in this stub, unlike Unity, where they write pixels and
        /// upload them to the graphics card.
        /// </summary>
        public void SetPixel(int x, int y, Color c) { }
        public void Apply() { }

        public bool Resize(int width, int height)
        {
            m_width = width; m_height = height;
            return true;
        }

        // Reads only the size from a PNG header; the pixels stay blank.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
            {
                Resize(8, 8);
                return false;
            }
            Resize((data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19], (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23]);
            return true;
        }

        /// <summary>
        /// Always gives an empty array here, unlike Unity, which gives the texture's pixels encoded
        /// as PNG bytes.
        /// </summary>
        public byte[] EncodeToPNG() { return new byte[0]; }
    }

    public class Font : Object
    {
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            Shader s;
            // Any name gives a shader here, made on first use and shared after that, unlike Unity,
            // which returns null for a shader it cannot find.
            if (!s_shaders.TryGetValue(name, out s)) { s = new Shader(); s.name = name; s_shaders[name] = s; }
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public int renderQueue = -1;
        Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
        Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();

        public Material() { shader = Shader.Find("Diffuse"); }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            m_colors = new Dictionary<string, Color>(source.m_colors);
            m_offsets = new Dictionary<string, Vector2>(source.m_offsets);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

        public void SetColor(string propertyName, Color c) { m_colors[propertyName] = c; }
        public Color GetColor(string propertyName) { Color c; return m_colors.TryGetValue(propertyName, out c) ? c : Color.white; }
        public void SetTextureOffset(string propertyName, Vector2 o) { m_offsets[propertyName] = o; }
        public Vector2 GetTextureOffset(string propertyName) { Vector2 o; return m_offsets.TryGetValue(propertyName, out o) ? o : Vector2.zero; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] m_materials;
        [NonSerialized] bool m_instanced;

        Material[] Shared
        {
            get
            {
                if (m_materials == null || m_materials.Length == 0)
                {
                    Material m = new Material();
                    m.name = "Default-Material";
                    m_materials = new[] { m };
                }
                return m_materials;
            }
        }

        // Unity's renderer.material and .materials give this renderer its own copies of the shared materials.
        Material[] Instanced
        {
            get
            {
                Material[] a = Shared;
                if (!m_instanced)
                {
                    for (int i = 0; i < a.Length; i++)
                        if (a[i] != null) { Material m = new Material(a[i]); m.name = a[i].name + " (Instance)"; a[i] = m; }
                    m_instanced = true;
                }
                return a;
            }
        }

        public Material material { get { return Instanced[0]; } set { Shared[0] = value; } }
        public Material[] materials
        {
            get { return (Material[])Instanced.Clone(); }
            set { m_materials = (Material[])value.Clone(); m_instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // Pixels per world unit at distance 1 along the view axis.
        float Focal { get { return Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // The ray starts at the camera's own position here, while Unity starts it on the near
            // clip plane.
            Vector3 d = new Vector3((position.x - Screen.width * 0.5f) / Focal, (position.y - Screen.height * 0.5f) / Focal, 1f);
            return new Ray(transform.position, transform.rotation * d);
        }
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1f;
        public float time;

        /// <summary>
        /// Play and Stop change nothing in this stub, unlike Unity, where they start and stop
        /// emission and the system's time.
        /// </summary>
        public void Play() { }
        public void Stop() { }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public float characterSize = 1f;
        public int fontSize;
        public Color color = Color.white;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    public static class Gizmos
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
