// Stand-in for the PreviewLabs.PlayerPrefs plugin (a file-backed replacement for the engine's
// PlayerPrefs): values kept in memory, read from "playerprefs.txt" in DataFolder() on first use (and
// again when DataFolder() changes), written back by Flush. One line per value: type, key, value,
// tab-separated, with backslash, tab and line breaks escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        public const string FileName = "playerprefs.txt";

        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private static string loadedFolder = null;

        public static string DataFolder()
        {
            return UnityEngine.Application.persistentDataPath;
        }

        public static bool HasKey(string key)
        {
            EnsureLoaded();
            return values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            EnsureLoaded();
            values.Remove(key);
        }

        public static void DeleteAll()
        {
            EnsureLoaded();
            values.Clear();
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v = Get(key);
            return v is int ? (int)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v = Get(key);
            return v is float ? (float)v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            string v = Get(key) as string;
            return v ?? defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? string.Empty);
        }

        /// <summary>Writes all values to DataFolder()/playerprefs.txt.</summary>
        public static void Flush()
        {
            EnsureLoaded();
            string folder = DataFolder();
            if (string.IsNullOrEmpty(folder))
            {
                UnityEngine.Debug.LogWarning("PlayerPrefs: no data folder, values not written");
                return;
            }

            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in values)
            {
                string type;
                string text;
                if (kv.Value is int)
                {
                    type = "i";
                    text = ((int)kv.Value).ToString(CultureInfo.InvariantCulture);
                }
                else if (kv.Value is float)
                {
                    type = "f";
                    text = ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture);
                }
                else
                {
                    type = "s";
                    text = (string)kv.Value;
                }
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, FileName), sb.ToString(), new UTF8Encoding(false));
        }

        private static object Get(string key)
        {
            EnsureLoaded();
            object v;
            return values.TryGetValue(key, out v) ? v : null;
        }

        private static void Set(string key, object value)
        {
            EnsureLoaded();
            values[key] = value;
        }

        /// <summary>Reads the file the first time, and again whenever DataFolder() differs from the last read.</summary>
        private static void EnsureLoaded()
        {
            // Here the file is read on first use and read again, after values in memory are
            // dropped, whenever DataFolder() changes; PreviewLabs.PlayerPrefs reads its file once,
            // when the class is first used.
            string folder = DataFolder() ?? string.Empty;
            if (loadedFolder == folder)
                return;

            loadedFolder = folder;
            values.Clear();
            if (folder.Length == 0)
                return;

            string path = Path.Combine(folder, FileName);
            if (!File.Exists(path))
                return;

            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                    continue;
                string key = Unescape(parts[1]);
                string text = Unescape(parts[2]);
                switch (parts[0])
                {
                    case "i":
                        int i;
                        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                            values[key] = i;
                        break;
                    case "f":
                        float f;
                        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                            values[key] = f;
                        break;
                    case "s":
                        values[key] = text;
                        break;
                }
            }
        }

        /// <summary>Forgets the values in memory; the next access reads the file again.</summary>
        internal static void ResetStandIn()
        {
            values.Clear();
            loadedFolder = null;
        }

        private static string Escape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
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
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    i++;
                    switch (s[i])
                    {
                        case 't': sb.Append('\t'); break;
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        default: sb.Append(s[i]); break;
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
