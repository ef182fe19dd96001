// Plain stand-in for the Unity engine: Resources and the asset types. Text assets are read from the
// real files under Resources.Folder; prefabs are blank placeholder GameObjects; sprites, clips,
// materials and shaders are empty named objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] s_TextExtensions = { ".json", ".txt", ".bytes" };
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        private static string s_Folder;

        // Stand-in only: the Resources/ folder of the repo (default: the nearest "Resources" folder
        // above the working directory or the program).
        public static string Folder
        {
            get { return s_Folder ?? (s_Folder = FindFolder()); }
            set { s_Folder = value; }
        }

        private static string FindFolder()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string candidate = Path.Combine(dir.FullName, "Resources");
                    if (Directory.Exists(candidate)) return candidate;
                }
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
        }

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
            if (string.IsNullOrEmpty(path)) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            if (type == typeof(TextAsset)) return LoadText(path);
            if (type == typeof(Object))
            {
                TextAsset text = LoadText(path);
                if (text != null) return text;
                return Placeholder(path);
            }
            if (type == typeof(GameObject)) return Placeholder(path);
            if (typeof(Component).IsAssignableFrom(type)) return Placeholder(path).GetComponent(type);
            if (!typeof(Object).IsAssignableFrom(type)) return null;

            string key = type.FullName + ":" + path;
            lock (s_Cache)
            {
                if (s_Cache.TryGetValue(key, out Object cached) && !Object.IsNull(cached)) return cached;
                Object asset;
                try
                {
                    asset = (Object)Activator.CreateInstance(type, true);
                }
                catch (Exception)
                {
                    return null;
                }
                asset.name = LastPart(path);
                s_Cache[key] = asset;
                return asset;
            }
        }

        private static string LastPart(string path)
        {
            int i = path.LastIndexOf('/');
            return i < 0 ? path : path.Substring(i + 1);
        }

        // A prefab: an empty template (not in the scene) that makes what it is asked for.
        private static GameObject Placeholder(string path)
        {
            string key = "prefab:" + path;
            lock (s_Cache)
            {
                if (s_Cache.TryGetValue(key, out Object cached) && !Object.IsNull(cached)) return (GameObject)cached;
                var go = new GameObject(LastPart(path), false);
                go.m_AutoCreate = true;
                s_Cache[key] = go;
                return go;
            }
        }

        private static TextAsset LoadText(string path)
        {
            foreach (string ext in s_TextExtensions)
            {
                string file = Path.Combine(Folder, path + ext);
                if (File.Exists(file))
                {
                    var asset = new TextAsset(File.ReadAllBytes(file));
                    asset.name = LastPart(path);
                    return asset;
                }
            }
            return null;
        }

        internal static string DecodeText(byte[] bytes)
        {
            if (bytes == null) return "";
            int start = bytes.Length >= 3 && bytes[0] == 0xEF && bytes[1] == 0xBB && bytes[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(bytes, start, bytes.Length - start);
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public string text
        {
            get { return Resources.DecodeText(m_Bytes); }
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }
    }

    public class Sprite : Object
    {
        internal Sprite()
        {
        }
    }

    public class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }

    public class Material : Object
    {
        internal Material()
        {
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        internal Shader()
        {
        }

        public static Shader Find(string name)
        {
            lock (s_Shaders)
            {
                if (!s_Shaders.TryGetValue(name, out Shader s))
                {
                    s = new Shader();
                    s.name = name;
                    s_Shaders[name] = s;
                }
                return s;
            }
        }
    }

    // Assets come from Resources like everywhere else here.
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            return binary == null ? null : new AssetBundle();
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return Resources.Load(name, typeof(T)) as T;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            m_Destroyed = true;
        }
    }
}
