// Stand-in for Unity's Resources and the assets it hands out (no Unity here): TextAsset, Sprite and ScriptableObject.
// Resources.Load reads the shipped Resources folder next to the program: a TextAsset from <path>.<any extension>, a
// Sprite from a placeholder image <path>.png, or the GameObject prefab the host registered under <path>; else null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            GameObject prefab;
            if (prefabs.TryGetValue(path, out prefab) && systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
            {
                return prefab;
            }
            return Assets.Find(Path.Combine(AppContext.BaseDirectory, "Resources"), path, systemTypeInstance);
        }
    }

    // The files behind Resources and AssetBundle: one asset object a file and type, loaded once.
    internal static class Assets
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static Object Find(string folder, string path, Type type)
        {
            string dir = Path.Combine(folder, Path.GetDirectoryName(path) ?? "");
            string asset = Path.GetFileName(path);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                if (!string.Equals(Path.GetFileNameWithoutExtension(file), asset, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                bool image = Path.GetExtension(file).Equals(".png", StringComparison.OrdinalIgnoreCase);
                if (image ? !type.IsAssignableFrom(typeof(Sprite)) : !type.IsAssignableFrom(typeof(TextAsset)))
                {
                    continue;
                }
                Object found;
                if (!cache.TryGetValue(file, out found))
                {
                    found = image ? (Object)new Sprite(asset) : new TextAsset(File.ReadAllBytes(file)) { name = asset };
                    cache[file] = found;
                }
                return found;
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        /// <summary>
        /// Internal here; Unity's TextAsset has public constructors taking text.
        /// </summary>
        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public string text
        {
            get
            {
                bool bom = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF;
                return bom ? Encoding.UTF8.GetString(data, 3, data.Length - 3) : Encoding.UTF8.GetString(data);
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// The rect and pivot are ignored here and no pixels are kept; the sprite only takes the
        /// texture's name.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite(texture.name);
        }
    }

    /// <summary>
    /// Empty here: there is no CreateInstance, unlike Unity's ScriptableObject.
    /// </summary>
    public class ScriptableObject : Object
    {
    }
}
