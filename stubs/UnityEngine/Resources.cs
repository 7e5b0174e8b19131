// Part of the plain stand-in for Unity 5.x: UnityEngine.Resources, reading blank placeholder files under Engine.ResourcesRoot.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    // The file at "path.ext" is the asset; its extension tells what it is.
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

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
            string dir;
            string file;
            if (!Split(path, out dir, out file))
            {
                return null;
            }
            string folder = ResolveFolder(dir);
            if (folder == null)
            {
                return null;
            }
            foreach (string f in Files(folder, false))
            {
                if (string.Equals(Path.GetFileNameWithoutExtension(f), file, StringComparison.OrdinalIgnoreCase))
                {
                    Object asset = AssetFor(f, systemTypeInstance);
                    if (asset != null)
                    {
                        return asset;
                    }
                }
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> found = new List<T>();
            string folder = ResolveFolder(path.Trim('/'));
            if (folder != null)
            {
                foreach (string f in Files(folder, true))
                {
                    T asset = AssetFor(f, typeof(T)) as T;
                    if (asset != null)
                    {
                        found.Add(asset);
                    }
                }
            }
            return found.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }

        // src/Assets/Resources found walking up from the current directory, then from the program's folder.
        internal static string FindDefaultRoot()
        {
            foreach (string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string candidate = Path.Combine(d.FullName, "src", "Assets", "Resources");
                    if (Directory.Exists(candidate))
                    {
                        return candidate;
                    }
                }
            }
            return null;
        }

        static bool Split(string path, out string dir, out string file)
        {
            path = path.Trim('/');
            int slash = path.LastIndexOf('/');
            dir = slash < 0 ? "" : path.Substring(0, slash);
            file = slash < 0 ? path : path.Substring(slash + 1);
            return file.Length > 0;
        }

        // Folder names are matched without regard to case, as Unity does.
        static string ResolveFolder(string relative)
        {
            string root = Engine.ResourcesRoot;
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
            {
                return null;
            }
            string current = root;
            foreach (string part in relative.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string next = null;
                foreach (string d in Directory.GetDirectories(current))
                {
                    if (string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase))
                    {
                        next = d;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        static List<string> Files(string folder, bool recursive)
        {
            List<string> files = new List<string>();
            foreach (string f in Directory.GetFiles(folder, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
            {
                if (!f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                {
                    files.Add(f);
                }
            }
            files.Sort(StringComparer.Ordinal);
            return files;
        }

        // The cached asset of that file that fits the asked type, or null.
        static Object AssetFor(string file, Type wanted)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            bool asTexture = wanted == typeof(Texture) || wanted == typeof(Texture2D);
            string kind;
            switch (ext)
            {
                case ".png":
                case ".jpg":
                case ".jpeg":
                case ".psd":
                    kind = asTexture ? "texture" : "sprite";
                    break;
                case ".wav":
                case ".ogg":
                case ".mp3":
                    kind = "audio";
                    break;
                case ".ogv":
                case ".mp4":
                case ".mov":
                    kind = "movie";
                    break;
                case ".prefab":
                    kind = "prefab";
                    break;
                default:
                    return null;
            }
            string key = kind + "|" + Path.GetFullPath(file);
            Object asset;
            if (!s_Cache.TryGetValue(key, out asset))
            {
                switch (kind)
                {
                    case "texture":
                        asset = new Texture2D(name);
                        break;
                    case "sprite":
                        asset = new Sprite(name);
                        break;
                    case "audio":
                        asset = new AudioClip(name);
                        break;
                    case "movie":
                        asset = new MovieTexture(name);
                        break;
                    default:
                        asset = new GameObject(name, true, true);
                        break;
                }
                s_Cache[key] = asset;
            }
            return wanted.IsInstanceOfType(asset) ? asset : null;
        }
    }
}
