// Stand-in for the PreviewLabs PlayerPrefs plug-in (a file-backed replacement of Unity's PlayerPrefs),
// in the game's modified form with a save-slot file switch: myPlayerPrefsPath / deleteFileWithPath.
// Values are kept in memory per file; Flush writes every file that has unsaved changes.
// File format: plain text under Application.persistentDataPath, one value a line:
//   <type>\t<key>\t<value>    type = i (int), f (float), s (string), b (bool)
// key and value escape \ as \\, tab as \t, newline as \n, carriage return as \r;
// floats are written with the invariant culture.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        private const string SHARED_FILE = "PlayerPrefs.txt";

        private static readonly Dictionary<string, Dictionary<string, object>> myFiles =
            new Dictionary<string, Dictionary<string, object>>();
        private static readonly HashSet<string> myChanged = new HashSet<string>();

        // -1 = the shared file, 0..n = a save slot's file.
        private static int myCurrentSlot = -1;

        // --- file switch -------------------------------------------------------------------

        /// <summary>Selects the file that later reads and writes use: -1 the shared file, n the file
        /// of save slot n. Its values are loaded from disk the first time it is selected; values of
        /// other files stay in memory (Flush still writes them).</summary>
        public static void myPlayerPrefsPath(int n)
        {
            myCurrentSlot = n;
            Current();
        }

        /// <summary>Removes the file of save slot n and drops its values from memory.</summary>
        public static void deleteFileWithPath(int n)
        {
            string path = PathOf(n);
            myFiles.Remove(path);
            myChanged.Remove(path);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>Test hook: forgets every value held in memory (unflushed changes are lost) and
        /// selects the shared file, as a fresh start of the program would.</summary>
        public static void StandInRestart()
        {
            myFiles.Clear();
            myChanged.Clear();
            myCurrentSlot = -1;
        }

        // --- values ------------------------------------------------------------------------

        public static void DeleteKey(string key)
        {
            if (Current().Remove(key))
            {
                myChanged.Add(CurrentPath());
            }
        }

        public static void Flush()
        {
            foreach (string path in new List<string>(myChanged))
            {
                Dictionary<string, object> values;
                if (myFiles.TryGetValue(path, out values))
                {
                    Write(path, values);
                }
            }
            myChanged.Clear();
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }
        public static void SetBool(string key, bool value) { Set(key, value); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }

        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

        public static bool GetBool(string key) { return GetBool(key, false); }
        public static bool GetBool(string key, bool defaultValue) { return Get(key, defaultValue); }

        // A key stored with another type reads as the default.
        private static T Get<T>(string key, T defaultValue)
        {
            object value;
            if (Current().TryGetValue(key, out value) && value is T)
            {
                return (T)value;
            }
            return defaultValue;
        }

        private static void Set(string key, object value)
        {
            Current()[key] = value;
            myChanged.Add(CurrentPath());
        }

        // --- files -------------------------------------------------------------------------

        private static string PathOf(int n)
        {
            string dir = UnityEngine.Application.persistentDataPath;
            return Path.GetFullPath(Path.Combine(dir, n < 0 ? SHARED_FILE : "PlayerPrefs_slot" + n + ".txt"));
        }

        private static string CurrentPath()
        {
            return PathOf(myCurrentSlot);
        }

        private static Dictionary<string, object> Current()
        {
            string path = CurrentPath();
            Dictionary<string, object> values;
            if (!myFiles.TryGetValue(path, out values))
            {
                values = Read(path);
                myFiles[path] = values;
            }
            return values;
        }

        private static Dictionary<string, object> Read(string path)
        {
            var values = new Dictionary<string, object>();
            if (!File.Exists(path))
            {
                return values;
            }
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3 || parts[0].Length != 1)
                {
                    continue;
                }
                string key = Unescape(parts[1]);
                string text = Unescape(parts[2]);
                switch (parts[0][0])
                {
                    case 'i':
                        int i;
                        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) values[key] = i;
                        break;
                    case 'f':
                        float f;
                        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) values[key] = f;
                        break;
                    case 'b':
                        values[key] = text == "1";
                        break;
                    case 's':
                        values[key] = text;
                        break;
                }
            }
            return values;
        }

        private static void Write(string path, Dictionary<string, object> values)
        {
            var sb = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in values)
            {
                char type;
                string text;
                object v = pair.Value;
                if (v is int) { type = 'i'; text = ((int)v).ToString(CultureInfo.InvariantCulture); }
                else if (v is float) { type = 'f'; text = ((float)v).ToString("R", CultureInfo.InvariantCulture); }
                else if (v is bool) { type = 'b'; text = (bool)v ? "1" : "0"; }
                else { type = 's'; text = (string)v; }
                sb.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string temp = path + ".tmp";
            File.WriteAllText(temp, sb.ToString(), new UTF8Encoding(false));
            File.Move(temp, path, true);
        }

        private static string Escape(string s)
        {
            var sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        private static string Unescape(string s)
        {
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    switch (n)
                    {
                        case 't': sb.Append('\t'); break;
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        default: sb.Append(n); break;
                    }
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
