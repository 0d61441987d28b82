// Stand-in for the Unity engine: UnityEngine.PlayerPrefs, a working key-value store kept in the file
// UnityPlayerPrefs.txt under Application.persistentDataPath (one "type<TAB>key<TAB>value" a line, escaped),
// written at each change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "UnityPlayerPrefs.txt";
        static Dictionary<string, object> s_values;
        static string s_path;

        static string PathNow { get { return Path.Combine(Application.persistentDataPath, FileName); } }

        static Dictionary<string, object> Values
        {
            get
            {
                string path = PathNow;
                if (s_values != null && path == s_path) return s_values;
                s_path = path;
                s_values = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string key = Unescape(p[1]), v = Unescape(p[2]);
                        if (p[0] == "i") s_values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                        else if (p[0] == "f") s_values[key] = float.Parse(v, CultureInfo.InvariantCulture);
                        else s_values[key] = v;
                    }
                return s_values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Every change rewrites the whole file at once, unlike Unity, which keeps changes in
        /// memory until Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }
        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            File.WriteAllText(s_path, sb.ToString(), new UTF8Encoding(false));
        }
    }
}
