// A stand-in of the Unity engine: Resources.Load, for prefabs that the game's start builds and for
// ScriptableObjects read from data files under Resources beside the build.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
    public static class Resources {
        internal static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        private static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>
        /// An asset is made once: a prefab by its builder (never woken), a ScriptableObject from
        /// Resources/PATH.json as the class the file names, named after the file. Null when neither exists.
        /// </summary>
        public static T Load<T>(string path) where T : Object {
            if (!loaded.TryGetValue(path, out Object asset)) {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (prefabs.TryGetValue(path, out Func<GameObject> build)) {
                    Engine.buildingAsset++;
                    try {
                        asset = build();
                    } finally {
                        Engine.buildingAsset--;
                    }
                } else if (File.Exists(file)) {
                    using JsonDocument json = JsonDocument.Parse(File.ReadAllText(file));
                    string type = json.RootElement.GetProperty("class").GetString();
                    asset = (Object)Read(json.RootElement, AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(type)).First(t => t != null));
                    asset.name = Path.GetFileName(path);
                }
                loaded[path] = asset;
            }
            return asset as T ?? (asset as GameObject)?.GetComponent<T>();
        }

        private static object Read(JsonElement e, Type type) {
            if (type == typeof(string)) {
                return e.GetString();
            }
            if (type == typeof(int)) {
                return e.GetInt32();
            }
            if (type == typeof(Sprite)) {
                // A sprite read from a data file is a blank 1×1 texture that carries only the name
                // given in the file, unlike Unity, whose sprite assets hold their image.
                Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 1);
                sprite.name = e.GetString();
                return sprite;
            }
            if (typeof(Object).IsAssignableFrom(type) && e.ValueKind == JsonValueKind.String) {
                return Load<Object>(e.GetString());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in e.EnumerateArray()) {
                    list.Add(Read(item, type.GetGenericArguments()[0]));
                }
                return list;
            }
            object o = Activator.CreateInstance(type);
            foreach (JsonProperty p in e.EnumerateObject().Where(p => p.Name != "class")) {
                FieldInfo f = type.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                f.SetValue(o, Read(p.Value, f.FieldType));
            }
            return o;
        }
    }
}
