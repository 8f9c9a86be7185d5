// A stand-in of the Unity engine: objects, game objects and components, with the life cycle that
// Engine runs for them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        [NonSerialized] internal bool destroyed, pending;
        [NonSerialized] private string _name;

        public virtual string name { get => _name; set => _name = value; }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b) {
            return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        private static bool Alive(Object o) => !(o is null) && !o.destroyed;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object {
            GameObject clone = Engine.Clone(original as GameObject ?? ((Component)(Object)original).gameObject, parent);
            return original is GameObject ? (T)(Object)clone : (T)(Object)clone.GetComponent(original.GetType());
        }

        /// <summary>Takes effect at the end of the frame; the object stops updating at once.</summary>
        public static void Destroy(Object o) {
            if (o) {
                o.pending = true;
                Engine.destroyQueue.Add(o);
            }
        }

        /// <summary>
        /// Marks the root of the object's hierarchy, so passing a child keeps its whole tree.
        /// Unity's DontDestroyOnLoad works only on root objects and warns instead when given a
        /// child.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) {
            Transform t = o is GameObject go ? go.transform : ((Component)o).transform;
            while (t.parent != null) {
                t = t.parent;
            }
            t.gameObject.kept = true;
        }

        /// <summary>
        /// Through Engine.present, this skips objects already passed to Destroy this frame, while
        /// Unity still finds them until the frame ends. FindGameObjectWithTag skips them the same
        /// way.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object {
            return Engine.present
                .SelectMany(go => go.components).OfType<T>().FirstOrDefault(c => c);
        }
    }

    public class GameObject : Object {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool asset, kept, selfActive = true;
        [NonSerialized] private Transform _transform;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] types) {
            this.name = name;
            asset = Engine.buildingAsset > 0;
            _transform = (Transform)Attach(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            if (!asset) {
                Engine.objects.Add(this);
            }
        }

        public Transform transform => _transform;
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Activating wakes the components that have not woken yet.</summary>
        public void SetActive(bool value) {
            selfActive = value;
            if (value) {
                Engine.Wake(transform.Tree().SelectMany(t => t.gameObject.components));
            }
        }

        public T AddComponent<T>() where T : Component {
            T c = (T)Attach(typeof(T));
            Engine.Wake(new[] { c });
            return c;
        }

        internal Component Attach(Type type) {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b && !asset) {
                Engine.behaviours.Add(b);
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault(c => c as Component);
        public Component GetComponent(Type type) => components.FirstOrDefault(c => c && type.IsInstanceOfType(c));

        public static GameObject FindGameObjectWithTag(string tag) {
            return Engine.present.FirstOrDefault(go => go.tag == tag);
        }
    }

    public class Component : Object {
        [NonSerialized] internal GameObject gameObjectField;

        public GameObject gameObject { get => gameObjectField; internal set => gameObjectField = value; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() {
            for (Transform t = transform; t != null; t = t.parent) {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) {
                    return c;
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive) {
            return transform.Tree().Select(t => t.gameObject)
                .Where(go => includeInactive || go.activeInHierarchy)
                .SelectMany(go => go.components).OfType<T>().Where(c => c as Component).ToArray();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    /// <summary>Engine calls Awake, Start, Update, LateUpdate and OnDestroy on it, at Unity's moments.</summary>
    public class MonoBehaviour : Behaviour {
        [NonSerialized] internal bool awoken, started;
    }

    public class ScriptableObject : Object {
    }
}
