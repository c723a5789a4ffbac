// Stand-in for the Unity engine: Resources. A file under the program's Resources folder loads as a
// TextAsset; every other asset is a blank placeholder (a placeholder GameObject for prefabs, built from
// the prefab's layout where one ships: PrefabLayout).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Loads files under the Resources folder as TextAssets, caches each result by path and type,
    /// and makes named placeholders for the other asset types.
    /// </summary>
    public static class Resources
    {
        private static readonly string[] s_Extensions = { "", ".bytes", ".txt", ".xml", ".json" };
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        public static string RootFolder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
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
            if (path == null) return null;
            string key = path + "|" + systemTypeInstance.FullName;
            Object cached;
            if (s_Cache.TryGetValue(key, out cached) && cached != null) return cached;
            Object result = Create(path, systemTypeInstance);
            if (result != null) s_Cache[key] = result;
            return result;
        }

        public static Object[] LoadAll(string path)
        {
            return LoadAll(path, typeof(Object));
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            Object[] all = LoadAll(path, typeof(T));
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
            return result;
        }

        /// <summary>
        /// Unity loads every asset type in the folder; this stub returns only text files.
        /// </summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> result = new List<Object>();
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return result.ToArray();
            string dir = Path.Combine(RootFolder, path ?? "");
            if (!Directory.Exists(dir)) return result.ToArray();
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                string rel = Path.Combine(path ?? "", Path.GetFileNameWithoutExtension(file)).Replace('\\', '/');
                Object o = Load(rel, typeof(TextAsset));
                if (o != null) result.Add(o);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Nothing is unloaded, and the operation is already done when it is returned; in Unity, it
        /// finishes over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.isDone = true;
            op.progress = 1f;
            return op;
        }

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }

        // The file for a Resources path, the extension being optional.
        internal static string FindFile(string path)
        {
            string basePath = Path.Combine(RootFolder, path);
            foreach (string ext in s_Extensions)
            {
                if (File.Exists(basePath + ext)) return basePath + ext;
            }
            return null;
        }

        private static Object Create(string path, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(path);
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = FindFile(path);
                if (file != null)
                {
                    TextAsset asset = new TextAsset(File.ReadAllBytes(file));
                    asset.name = name;
                    return asset;
                }
                if (type == typeof(TextAsset)) return null;
            }
            // Unity returns null when no asset exists at the path; here a GameObject or a
            // component still gets a placeholder.
            if (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = GameObject.CreatePlaceholder(name);
                PrefabLayout.Apply(go, path);
                return type.IsAssignableFrom(typeof(GameObject)) ? go : go.GetComponent(type);
            }
            if (type.IsAbstract || type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            Object blank = (Object)Activator.CreateInstance(type, true);
            blank.name = name;
            return blank;
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            m_Bytes = System.Text.Encoding.UTF8.GetBytes(text ?? "");
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public string text
        {
            get
            {
                // a UTF-8 byte order mark is not part of the text
                if (m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF)
                    return System.Text.Encoding.UTF8.GetString(m_Bytes, 3, m_Bytes.Length - 3);
                return System.Text.Encoding.UTF8.GetString(m_Bytes);
            }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
