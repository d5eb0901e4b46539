// Stand-in for UnityEngine.Resources: assets registered by the host, then files under <output>/Resources
// (.json -> ScriptableObject, .png -> Sprite, .wav -> AudioClip). Also the Sprite and AudioClip assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object
    {
        /// <summary>
        /// A plain settable field here, filled from the file's header; in Unity, AudioClip.length
        /// is a read-only property that the engine computes.
        /// </summary>
        public float length;
    }

    public static class Resources
    {
        static readonly List<(string path, Object asset)> registered = new List<(string, Object)>();
        static readonly Dictionary<string, Object> fromFiles = new Dictionary<string, Object>();
        static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

        public static void Add(string path, Object asset) { registered.Add((path, asset)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            foreach (var r in registered) if (r.path == path && type.IsInstanceOfType(r.asset)) return r.asset;
            string basePath = Path.Combine(Root, path);
            foreach (var ext in new[] { ".json", ".png", ".wav" })
            {
                var o = FromFile(basePath + ext, type);
                if (o != null) return o;
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var list = new List<T>();
            foreach (var r in registered)
                if ((path == "" || r.path.StartsWith(path + "/")) && r.asset is T t) list.Add(t);
            string dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
            {
                var files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (var f in files)
                    if (FromFile(f, typeof(T)) is T t) list.Add(t);
            }
            return list.ToArray();
        }

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        static Object FromFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            // Unity imports a .json file under Resources as a TextAsset, whereas this stub
            // deserializes it into the asked ScriptableObject subclass and gives null for
            // ScriptableObject itself or any other type.
            if (ext == ".json" && (!typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(ScriptableObject))) return null;
            if (!File.Exists(file)) return null;
            string key = file + "|" + (ext == ".json" ? type.FullName : "");
            if (!fromFiles.TryGetValue(key, out var o))
            {
                if (ext == ".json") o = (Object)JsonSerializer.Deserialize(File.ReadAllText(file), type, json);
                else if (ext == ".png") o = new Sprite();
                else if (ext == ".wav") o = new AudioClip { length = WavLength(file) };
                else return null;
                o.name = Path.GetFileNameWithoutExtension(file);
                fromFiles[key] = o;
            }
            return type.IsInstanceOfType(o) ? o : null;
        }

        // Seconds of sound: the data chunk's size over the format chunk's bytes per second.
        static float WavLength(string file)
        {
            byte[] b = File.ReadAllBytes(file);
            int byteRate = 0;
            for (int i = 12; i + 8 <= b.Length;)
            {
                string id = System.Text.Encoding.ASCII.GetString(b, i, 4);
                int size = BitConverter.ToInt32(b, i + 4);
                if (id == "fmt " && i + 16 <= b.Length) byteRate = BitConverter.ToInt32(b, i + 16);
                if (id == "data") return byteRate > 0 ? (float)size / byteRate : 0f;
                i += 8 + size + (size & 1);
            }
            return 0f;
        }

        internal static void ResetState() { registered.Clear(); fromFiles.Clear(); }
    }
}
