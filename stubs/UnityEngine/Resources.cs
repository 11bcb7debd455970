// Stand-in for Unity's Resources: text assets (.xml, .json, .txt) and audio clips (.wav) from the Resources folder
// copied beside the built assemblies, and GameObject prefabs that the host registered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public sealed class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void Reset()
        {
            cache.Clear();
            Texture2D.loaded.Clear();
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (Engine.prefabs.TryGetValue(path, out GameObject prefab) && systemTypeInstance.IsInstanceOfType(prefab)) return prefab;
            if (!cache.TryGetValue(path, out Object asset) || asset.destroyed)
            {
                asset = LoadFile(path);
                if ((object)asset == null) return null;
                cache[path] = asset;
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        static Object LoadFile(string path)
        {
            string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (string ext in new[] { ".xml", ".json", ".txt" })
            {
                if (File.Exists(basePath + ext)) return new TextAsset(File.ReadAllText(basePath + ext)) { name = Path.GetFileName(path) };
            }
            if (File.Exists(basePath + ".wav")) return new AudioClip(Path.GetFileName(path), WavLength(basePath + ".wav"));
            return null;
        }

        /// <summary>Seconds of sound: the data chunk's size over the header's byte rate.</summary>
        static float WavLength(string file)
        {
            byte[] bytes = File.ReadAllBytes(file);
            int byteRate = BitConverter.ToInt32(bytes, 28);
            for (int i = 12; i + 8 <= bytes.Length; i += 8 + BitConverter.ToInt32(bytes, i + 4))
            {
                if (System.Text.Encoding.ASCII.GetString(bytes, i, 4) == "data") return BitConverter.ToInt32(bytes, i + 4) / (float)byteRate;
            }
            return 0f;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (string key in cache.Where(p => p.Value == (object)assetToUnload).Select(p => p.Key).ToList()) cache.Remove(key);
        }

        /// <summary>
        /// This does nothing in this stub and returns nothing, unlike Unity, which frees assets
        /// that nothing references any more and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        /// <summary>Loaded assets and objects of the type, those outside the scene included.</summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> all = new List<Object>(cache.Values);
            all.AddRange(Texture2D.loaded);
            foreach (GameObject go in Engine.SceneObjects().Concat(Engine.prefabs.Values))
            {
                all.Add(go);
                all.AddRange(go.GetComponentsInChildren<Component>(true));
            }
            return Engine.TypedArray(type, all.Where(o => !o.destroyed && type.IsInstanceOfType(o)).Distinct().ToList());
        }
    }
}
