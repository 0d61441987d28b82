// Stand-in for the Unity engine: Resources and TextAsset. Load and LoadAll read the Resources/ folder beside the
// program (.xml/.txt give a TextAsset, .prefab a GameObject prefab); art that has no file (textures, materials,
// sounds, fonts, clips) is a blank placeholder named after the path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal byte[] m_bytes = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF'); } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static Dictionary<string, string> s_index;
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        static readonly string[] TextExt = { ".xml", ".txt", ".json", ".bytes", ".csv", ".html", ".htm" };

        public static string StandInRoot { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        static Dictionary<string, string> Index
        {
            get
            {
                if (s_index != null) return s_index;
                s_index = new Dictionary<string, string>();
                if (Directory.Exists(StandInRoot))
                    foreach (string f in Directory.GetFiles(StandInRoot, "*", SearchOption.AllDirectories))
                    {
                        string rel = Path.GetRelativePath(StandInRoot, f).Replace('\\', '/');
                        string ext = Path.GetExtension(rel);
                        string key = (rel.Substring(0, rel.Length - ext.Length)).ToLowerInvariant();
                        // One file is kept per path with its extension dropped, and a .prefab
                        // replaces any other, whereas Unity can tell same-named assets apart by
                        // the requested type.
                        if (!s_index.ContainsKey(key) || ext == ".prefab") s_index[key] = f;
                    }
                return s_index;
            }
        }

        public static Object Load(string path) { return Load(path, null); }

        public static Object Load(string path, Type type)
        {
            if (path == null) return null;
            string key = path.Replace('\\', '/').Trim('/').ToLowerInvariant();
            string cacheKey = key + "|" + (type == null ? "" : type.Name);
            Object o;
            if (s_cache.TryGetValue(cacheKey, out o) && Object.StandInIsAlive(o)) return o;
            string file;
            if (Index.TryGetValue(key, out file)) o = LoadFile(path, file, type);
            else o = Placeholder(path, type);
            if (o != null) s_cache[cacheKey] = o;
            return o;
        }

        static Object LoadFile(string path, string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".prefab")
            {
                if (type != null && !typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type)) return null;
                GameObject go = Prefab.Load(path, file);
                if (type != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                return go;
            }
            if (ext == ".anim")
            {
                if (type != null && type != typeof(AnimationClip) && type != typeof(Object)) return null;
                return AnimationClip.StandInParse(Path.GetFileNameWithoutExtension(file), File.ReadAllText(file));
            }
            if (Array.IndexOf(TextExt, ext) >= 0)
            {
                // A text file asked for as another type gives a placeholder or null here, while
                // Unity returns null when no asset of that type is at the path.
                if (type != null && !type.IsAssignableFrom(typeof(TextAsset))) return Placeholder(path, type);
                TextAsset t = new TextAsset();
                t.name = Path.GetFileNameWithoutExtension(file);
                t.m_bytes = File.ReadAllBytes(file);
                return t;
            }
            // A blank art file: a placeholder named after the file, as the engine names an asset.
            Object art = Placeholder(path, type);
            if (art != null) art.name = Path.GetFileNameWithoutExtension(file);
            return art;
        }

        static readonly string[] ArtFolders = { "texture", "sound", "bgm", "materials", "armormaterials", "font", "animation" };

        static Object Placeholder(string path, Type type)
        {
            if (type == null)
            {
                string top = path.Replace('\\', '/').Trim('/').Split('/')[0].ToLowerInvariant();
                if (Array.IndexOf(ArtFolders, top) < 0) return null;
                type = top == "texture" ? typeof(Texture2D) : top == "sound" || top == "bgm" ? typeof(AudioClip)
                    : top == "font" ? typeof(Font) : top == "animation" ? typeof(AnimationClip) : typeof(Material);
            }
            return StandInPlaceholder(type, path);
        }

        static readonly Type[] ArtTypes = { typeof(Texture2D), typeof(Material), typeof(AudioClip), typeof(Font), typeof(AnimationClip) };

        /// <summary>A blank art object of the given type (Texture2D is 64 x 64), or null for other types.</summary>
        public static Object StandInPlaceholder(Type type, string name)
        {
            if (type == typeof(Texture) || type == typeof(Texture2D)) { Texture2D t = new Texture2D(64, 64); t.name = name; return t; }
            if (Array.IndexOf(ArtTypes, type) < 0 && type != typeof(GUISkin)) return null;
            Object o = (Object)Activator.CreateInstance(type);
            o.name = name;
            return o;
        }

        public static Object[] LoadAll(string path, Type type)
        {
            string prefix = path.Replace('\\', '/').Trim('/').ToLowerInvariant() + "/";
            List<string> keys = new List<string>();
            foreach (string k in Index.Keys) if (k.StartsWith(prefix)) keys.Add(k);
            keys.Sort(StringComparer.Ordinal);
            List<Object> list = new List<Object>();
            foreach (string k in keys)
            {
                string file = Index[k];
                bool prefab = file.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase);
                if (type != null && prefab && !typeof(GameObject).IsAssignableFrom(type)) continue;
                bool text = Array.IndexOf(TextExt, Path.GetExtension(file).ToLowerInvariant()) >= 0;
                if (type != null && text && !type.IsAssignableFrom(typeof(TextAsset))) continue;
                string rel = Path.GetRelativePath(StandInRoot, file).Replace('\\', '/');
                Object o = Load(rel.Substring(0, rel.Length - Path.GetExtension(rel).Length), type);
                if (o != null) list.Add(o);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Unloads nothing and comes back already finished, while Unity's operation really frees
        /// unused assets over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { AsyncOperation op = new AsyncOperation(); op.m_done = true; return op; }
    }
}
