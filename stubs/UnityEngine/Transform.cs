// A stand-in of the Unity engine: transforms in 2D, turned about z only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Transform : Component {
        [NonSerialized] internal Transform parentField;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        protected Vector3 local;
        private float angle;
        public Vector3 localScale = Vector3.one;

        public Transform parent => parentField;

        public virtual Vector3 localPosition { get => local; set => local = value; }

        internal Vector3 lossyScale {
            get {
                Vector3 s = parent == null ? Vector3.one : parent.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        private float worldAngle => (parent == null ? 0 : parent.worldAngle) + angle;

        public Vector3 position {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        /// <summary>
        /// Read-only here, unlike Unity, where eulerAngles can also be set.
        /// </summary>
        public Vector3 eulerAngles => new Vector3(0, 0, Normal(worldAngle));

        public Quaternion rotation {
            get => Quaternion.Euler(eulerAngles);
            set => angle = value.z - (parent == null ? 0 : parent.worldAngle);
        }

        /// <summary>
        /// Only z is applied here; x and y are ignored, unlike Unity, which turns about all three
        /// axes.
        /// </summary>
        public void Rotate(float x, float y, float z) {
            angle += z;
        }

        private static float Normal(float degrees) {
            float a = degrees % 360;
            return a < 0 ? a + 360 : a;
        }

        internal Vector3 TransformPoint(Vector3 p) {
            Vector3 s = lossyScale;
            Vector2 turned = Turn(new Vector2(p.x * s.x, p.y * s.y), worldAngle);
            return position + new Vector3(turned.x, turned.y, p.z * s.z);
        }

        internal Vector3 InverseTransformPoint(Vector3 p) {
            Vector3 s = lossyScale;
            Vector3 d = p - position;
            Vector2 turned = Turn(d, -worldAngle);
            return new Vector3(turned.x / s.x, turned.y / s.y, d.z / s.z);
        }

        private static Vector2 Turn(Vector2 v, float degrees) {
            float r = degrees * Mathf.Deg2Rad;
            return new Vector2(v.x * Mathf.Cos(r) - v.y * Mathf.Sin(r), v.x * Mathf.Sin(r) + v.y * Mathf.Cos(r));
        }

        /// <summary>The world box of a size centred on this transform, turned and scaled by it.</summary>
        internal Bounds WorldBounds(Vector2 size) {
            Vector3 s = lossyScale;
            Vector2 x = Turn(new Vector2(size.x * s.x, 0), worldAngle);
            Vector2 y = Turn(new Vector2(0, size.y * s.y), worldAngle);
            return new Bounds(position, new Vector3(Mathf.Abs(x.x) + Mathf.Abs(y.x), Mathf.Abs(x.y) + Mathf.Abs(y.y), 0));
        }

        public void SetParent(Transform p) {
            SetParent(p, true);
        }

        /// <summary>Keeps the world position, turn and scale unless told not to.</summary>
        public void SetParent(Transform p, bool worldPositionStays) {
            Vector3 pos = position, scale = lossyScale;
            float turn = worldAngle;
            if (parent != null) {
                parent.children.Remove(this);
            }
            parentField = p;
            if (p != null) {
                p.children.Add(this);
            }
            if (worldPositionStays) {
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
                angle = turn - (p == null ? 0 : p.worldAngle);
                position = pos;
            }
        }

        /// <summary>A child by name, or by a path of names such as "Box/Close Button".</summary>
        public Transform Find(string path) {
            Transform t = this;
            foreach (string name in path.Split('/')) {
                t = t?.children.FirstOrDefault(c => c.name == name);
            }
            return t;
        }

        public int GetSiblingIndex() => parent == null ? Engine.objects.IndexOf(gameObject) : parent.children.IndexOf(this);

        /// <summary>
        /// A transform with no parent keeps its place in this stub, unlike Unity, which also
        /// reorders root objects.
        /// </summary>
        public void SetSiblingIndex(int index) {
            if (parent != null) {
                parent.children.Remove(this);
                parent.children.Insert(index, this);
            }
        }

        /// <summary>This transform and all below it, parents before children.</summary>
        internal IEnumerable<Transform> Tree() {
            yield return this;
            foreach (Transform child in children.ToList()) {
                foreach (Transform t in child.Tree()) {
                    yield return t;
                }
            }
        }
    }

    /// <summary>A UI transform: its position is anchored to a point of its parent's rectangle.</summary>
    public class RectTransform : Transform {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        private Vector2 anchored;

        public Vector2 anchoredPosition { get => anchored; set => anchored = value; }

        private Vector2 anchor {
            get {
                if (!(parent is RectTransform p)) {
                    return Vector2.zero;
                }
                return new Vector2((0.5f * (anchorMin.x + anchorMax.x) - 0.5f) * p.sizeDelta.x, (0.5f * (anchorMin.y + anchorMax.y) - 0.5f) * p.sizeDelta.y);
            }
        }

        public override Vector3 localPosition {
            get => new Vector3(anchor.x + anchored.x, anchor.y + anchored.y, local.z);
            set {
                anchored = new Vector2(value.x - anchor.x, value.y - anchor.y);
                local.z = value.z;
            }
        }
    }
}
