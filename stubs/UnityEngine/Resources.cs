// Stand-in for the Unity engine's Resources, ScriptableObject and TextAsset (the engine itself is not rebuilt):
// assets are JSON or text files under Resources/ beside the binaries.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class ScriptableObject : Object {}

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>Resources/path.json (or .txt): a ScriptableObject type is filled from it, anything else gets a TextAsset.</summary>
        public static Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            Object o;
            if (loaded.TryGetValue(key, out o) && o != null) return o;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            file = File.Exists(file + ".json") ? file + ".json" : File.Exists(file + ".txt") ? file + ".txt" : null;
            if (file == null) return null;
            string text = File.ReadAllText(file);
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                o = (Object)Activator.CreateInstance(type, true);
                JsonConvert.PopulateObject(text, o, Settings);
            }
            else if (type.IsAssignableFrom(typeof(TextAsset))) o = new TextAsset { text = text };
            else return null;
            o.name = Path.GetFileName(path);
            return loaded[key] = o;
        }

        /// <summary>A blank asset of type t named name, one per type and name (a GameObject is a prefab).</summary>
        internal static Object Placeholder(Type t, string name)
        {
            string key = t.FullName + ":" + name;
            Object o;
            if (placeholders.TryGetValue(key, out o) && o != null) return o;
            o = t == typeof(GameObject) ? EngineHost.Prefab(name) : (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return placeholders[key] = o;
        }

        internal static void Clear()
        {
            loaded.Clear();
            placeholders.Clear();
        }

        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { Converters = { new AssetConverter() } };

        /// <summary>A string where an asset reference goes becomes a placeholder asset of that name.</summary>
        sealed class AssetConverter : JsonConverter
        {
            public override bool CanConvert(Type t) { return typeof(Object).IsAssignableFrom(t); }
            public override bool CanWrite { get { return false; } }

            public override object ReadJson(JsonReader reader, Type t, object existing, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null) return null;
                if (reader.TokenType == JsonToken.String) return Placeholder(t, (string)reader.Value);
                Object o = (Object)Activator.CreateInstance(t, true);
                serializer.Populate(reader, o);
                return o;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }
    }
}
