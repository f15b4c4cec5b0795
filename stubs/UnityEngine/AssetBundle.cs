// Stand-in for Unity's AssetBundle (no Unity here): a bundle is a folder of files (a path relative to the program's
// folder or absolute); LoadAsset follows Resources' rules in it. As Unity's, a bundle already loaded and not unloaded
// can't be loaded again (until the player's Reset).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        internal static readonly HashSet<string> loaded = new HashSet<string>();
        readonly string folder;

        AssetBundle(string folder)
        {
            this.folder = folder;
            name = Path.GetFileName(folder);
        }

        public static AssetBundle LoadFromFile(string path)
        {
            string folder = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, path));
            if (!Directory.Exists(folder))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            if (!loaded.Add(folder))
            {
                Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            return new AssetBundle(folder);
        }

        public Object LoadAsset(string name, Type type)
        {
            return Assets.Find(folder, name, type);
        }
    }
}
