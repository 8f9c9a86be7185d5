// A stand-in of the Unity engine: the part that runs the objects, frame by frame, and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    internal static class Engine {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string activeScene, nextScene;
        internal static int buildingAsset;
        internal static bool loading, quit;
        internal static int width = 1280, height = 720;
        internal static string dataPath;

        /// <summary>The objects that are active and not about to be destroyed.</summary>
        internal static IEnumerable<GameObject> present => objects.Where(go => go.activeInHierarchy && !go.pending);

        private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a life-cycle method if the behaviour has one; an exception is printed and play goes on.</summary>
        internal static void Call(MonoBehaviour b, string method) {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo m)) {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, method)] = m;
            }
            if (m != null) {
                Safely(() => m.Invoke(b, null));
            }
        }

        internal static void Safely(Action action) {
            try {
                action();
            } catch (Exception e) {
                Console.Error.WriteLine(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        /// <summary>Awakes each behaviour that is active by its turn; while a scene loads, waking waits for the whole scene.</summary>
        internal static void Wake(IEnumerable<Component> components) {
            if (loading) {
                return;
            }
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
                if (!b.awoken && !b.destroyed && !b.gameObject.asset && b.gameObject.activeInHierarchy) {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
        }

        private static bool Live(MonoBehaviour b) {
            return b.awoken && !b.destroyed && !b.pending && !b.gameObject.pending && b.enabled && b.gameObject.activeInHierarchy;
        }

        /// <summary>One frame: Start where due, Update, LateUpdate, then destruction and scene loading.</summary>
        internal static void Frame() {
            List<MonoBehaviour> list = behaviours.ToList();
            foreach (MonoBehaviour b in list.Where(b => !b.started)) {
                if (Live(b)) {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (string method in new[] { "Update", "LateUpdate" }) {
                foreach (MonoBehaviour b in list) {
                    if (b.started && Live(b)) {
                        Call(b, method);
                    }
                }
            }
            EndOfFrame();
        }

        internal static void EndOfFrame() {
            while (destroyQueue.Count > 0) {
                List<Object> queue = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object o in queue.Where(o => o)) {
                    if (o is GameObject go) {
                        Remove(go);
                    } else {
                        Remove((Component)o);
                    }
                }
            }
            if (nextScene != null) {
                string name = nextScene;
                nextScene = null;
                Load(name, false);
            }
        }

        private static void Remove(Component c) {
            if (c is MonoBehaviour b && b.awoken) {
                Call(b, "OnDestroy");
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            behaviours.Remove(c as MonoBehaviour);
        }

        private static void Remove(GameObject go) {
            List<Transform> tree = go.transform.Tree().ToList();
            foreach (Transform t in tree) {
                foreach (Component c in t.gameObject.components.ToList()) {
                    Remove(c);
                }
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
            }
            go.transform.SetParent(null, false);
        }

        /// <summary>Destroys the scene's objects (all of them when everything is set) and makes the named scene.</summary>
        internal static void Load(string name, bool everything) {
            foreach (GameObject go in objects.Where(go => go.transform.parent == null && (everything || !go.kept)).ToList()) {
                Remove(go);
            }
            activeScene = name;
            loading = true;
            try {
                scenes[name]();
            } finally {
                loading = false;
            }
            Canvas.FitScreen();
            Wake(objects.ToList().SelectMany(go => go.components));
        }

        /// <summary>Clones a whole tree: references inside it point at the clones.</summary>
        internal static GameObject Clone(GameObject original, Transform parent) {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject root = Copy(original, parent, map);
            root.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.Where(p => p.Key is Component).ToList()) {
                CopyFields(pair.Key, pair.Value, map);
            }
            Wake(root.transform.Tree().SelectMany(t => t.gameObject.components));
            return root;
        }

        private static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map) {
            GameObject go = new GameObject(original.name, original.transform.GetType());
            go.tag = original.tag;
            go.layer = original.layer;
            go.selfActive = original.selfActive;
            go.transform.SetParent(parent, false);
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform))) {
                map[c] = go.Attach(c.GetType());
            }
            foreach (Transform child in original.transform.children) {
                Copy(child.gameObject, go.transform, map);
            }
            return go;
        }

        /// <summary>Copies what Unity serializes: the engine's own fields, and a script's public and [SerializeField] ones.</summary>
        private static void CopyFields(object from, object to, Dictionary<object, object> map) {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType) {
                bool engine = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType) ||
                        !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField)))) {
                        continue;
                    }
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        /// <summary>
        /// Only Unity objects, UnityEvents and generic lists are remapped here. An array, or a
        /// field holding a plain serializable class, is handed over as the same instance, so the
        /// clone shares it with the original. Unity's Instantiate instead gives the clone its own
        /// copy of each.
        /// </summary>
        private static object Remap(object value, Dictionary<object, object> map) {
            if (value is Object o) {
                return map.TryGetValue(o, out object clone) ? clone : o;
            }
            if (value is Events.UnityEvent e) {
                return e.Remap(target => map.TryGetValue(target, out object clone) ? clone : target);
            }
            if (value is IList list && value.GetType().IsGenericType) {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }
    }
}
