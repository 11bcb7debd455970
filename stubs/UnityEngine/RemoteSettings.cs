// Stand-in for the engine's remote settings (UnityEngine.RemoteSettings): an in-memory key/value table
// that the host fills with Set; each getter answers its default unless the stored value has its type.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        private static readonly Dictionary<string, object> settings = new Dictionary<string, object>();

        /// <summary>For the host: sets a value (string, float, int or bool); null removes the key.</summary>
        public static void Set(string key, object value)
        {
            if (value == null)
                settings.Remove(key);
            else
                settings[key] = value;
        }

        public static string[] GetKeys()
        {
            return new List<string>(settings.Keys).ToArray();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return settings.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            if (!settings.TryGetValue(key, out v))
                return defaultValue;
            if (v is float)
                return (float)v;
            if (v is double)
                return (float)(double)v;
            return defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return settings.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static bool GetBool(string key, bool defaultValue = false)
        {
            object v;
            return settings.TryGetValue(key, out v) && v is bool ? (bool)v : defaultValue;
        }

        internal static void ResetStandIn()
        {
            settings.Clear();
        }
    }
}
