// Stand-in for the Unity engine: what only shows. Renderer, Material, Shader, textures (Texture2D keeps its pixels; its PNG
// is empty), Font, Light, Camera (main, and a simple perspective projection), ParticleSystem, TextMesh,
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
        Color[] m_pixels;
        public TextureFormat format = TextureFormat.RGBA32;

        public Texture2D() { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_width = Math.Max(0, width); m_height = Math.Max(0, height);
            this.format = format;
        }

        Color[] Pixels
        {
            get
            {
                if (m_pixels == null || m_pixels.Length != m_width * m_height) m_pixels = new Color[m_width * m_height];
                return m_pixels;
            }
        }

        public void SetPixel(int x, int y, Color c)
        {
            if (x >= 0 && y >= 0 && x < m_width && y < m_height) Pixels[y * m_width + x] = c;
        }
        public Color GetPixel(int x, int y)
        {
            if (m_width == 0 || m_height == 0) return Color.clear;
            x = Mathf.Clamp(x, 0, m_width - 1); y = Mathf.Clamp(y, 0, m_height - 1);
            return Pixels[y * m_width + x];
        }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }

        public bool Resize(int width, int height)
        {
            m_width = width; m_height = height; m_pixels = null;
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

        public byte[] EncodeToPNG() { return new byte[0]; }
    }

    public class Font : Object
    {
        public Material material;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            Shader s;
            if (!s_shaders.TryGetValue(name, out s)) { s = new Shader(); s.name = name; s_shaders[name] = s; }
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public int renderQueue = -1;
        Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
        Dictionary<string, float> m_floats = new Dictionary<string, float>();
        Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
        Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();

        public Material() { shader = Shader.Find("Diffuse"); }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            m_colors = new Dictionary<string, Color>(source.m_colors);
            m_floats = new Dictionary<string, float>(source.m_floats);
            m_textures = new Dictionary<string, Texture>(source.m_textures);
            m_offsets = new Dictionary<string, Vector2>(source.m_offsets);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

        public void SetColor(string propertyName, Color c) { m_colors[propertyName] = c; }
        public Color GetColor(string propertyName) { Color c; return m_colors.TryGetValue(propertyName, out c) ? c : Color.white; }
        public void SetFloat(string propertyName, float v) { m_floats[propertyName] = v; }
        public float GetFloat(string propertyName) { float v; return m_floats.TryGetValue(propertyName, out v) ? v : 0f; }
        public void SetTexture(string propertyName, Texture t) { m_textures[propertyName] = t; }
        public Texture GetTexture(string propertyName) { Texture t; return m_textures.TryGetValue(propertyName, out t) ? t : null; }
        public void SetTextureOffset(string propertyName, Vector2 o) { m_offsets[propertyName] = o; }
        public Vector2 GetTextureOffset(string propertyName) { Vector2 o; return m_offsets.TryGetValue(propertyName, out o) ? o : Vector2.zero; }
        public bool HasProperty(string propertyName) { return true; }
        public void CopyPropertiesFromMaterial(Material m)
        {
            m_colors = new Dictionary<string, Color>(m.m_colors);
            m_floats = new Dictionary<string, float>(m.m_floats);
            m_textures = new Dictionary<string, Texture>(m.m_textures);
            m_offsets = new Dictionary<string, Vector2>(m.m_offsets);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public bool castShadows = true, receiveShadows = true;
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

        public Material sharedMaterial { get { return Shared[0]; } set { Shared[0] = value; } }
        public Material[] sharedMaterials { get { return (Material[])Shared.Clone(); } set { m_materials = (Material[])value.Clone(); } }
        public Material material { get { return Instanced[0]; } set { Shared[0] = value; } }
        public Material[] materials
        {
            get { return (Material[])Instanced.Clone(); }
            set { m_materials = (Material[])value.Clone(); m_instanced = true; }
        }
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class MeshRenderer : Renderer { }

    public enum LightType { Spot, Directional, Point }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public Color color = Color.white;
        public float intensity = 1f;
        public float range = 10f;
        public float spotAngle = 30f;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        /// <summary>The first enabled Camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.StandInAll)
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> l = new List<Camera>();
                foreach (GameObject go in GameObject.StandInAll)
                    if (go.activeInHierarchy) foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) l.Add(c);
                return l.ToArray();
            }
        }

        // Pixels per world unit at distance 1 along the view axis.
        float Focal { get { return Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float z = Mathf.Abs(v.z) < 1e-5f ? 1e-5f : v.z;
            return new Vector3(Screen.width * 0.5f + v.x * Focal / z, Screen.height * 0.5f + v.y * Focal / z, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 v = new Vector3((position.x - Screen.width * 0.5f) * position.z / Focal, (position.y - Screen.height * 0.5f) * position.z / Focal, position.z);
            return transform.position + transform.rotation * v;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 d = new Vector3((position.x - Screen.width * 0.5f) / Focal, (position.y - Screen.height * 0.5f) / Focal, 1f);
            return new Ray(transform.position, transform.rotation * d);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1f;
        public float startSpeed = 5f;
        public float startLifetime = 5f;
        public Color startColor = Color.white;
        public float duration = 5f;
        public float emissionRate = 10f;
        public bool loop = true;
        public bool playOnAwake = true;
        public bool enableEmission = true;
        public float time;
        bool m_playing;

        public bool isPlaying { get { return m_playing; } }
        public bool isStopped { get { return !m_playing; } }
        public void Play() { m_playing = true; }
        public void Play(bool withChildren) { m_playing = true; }
        public void Stop() { m_playing = false; }
        public void Stop(bool withChildren) { m_playing = false; }
        public void Pause() { m_playing = false; }
        public void Clear() { }
        public void Emit(int count) { }
    }

    public enum TextAlignment { Left, Center, Right }

    public class TextMesh : Component
    {
        public string text = "";
        public float characterSize = 1f;
        public int fontSize;
        public FontStyle fontStyle;
        public Color color = Color.white;
        public Font font;
        public TextAnchor anchor;
        public TextAlignment alignment;
        public float offsetZ, lineSpacing = 1f, tabSize = 4f;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor anchor;
        public TextAlignment alignment;
        public Material material;
        public Vector2 pixelOffset;
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static bool fog;
        public static Color fogColor = Color.gray;
        public static float fogDensity = 0.01f;
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
