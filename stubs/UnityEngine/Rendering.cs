// A stand-in of the Unity engine: the camera, renderers, colliders, sprites and animators. Nothing is
// drawn; the player prints what would be.
using System.Linq;

namespace UnityEngine {
    /// <summary>An orthographic camera; its aspect is the screen's.</summary>
    public class Camera : Behaviour {
        public float orthographicSize = 5;

        public float aspect => Engine.width / (float)Engine.height;

        /// <summary>The active, enabled camera tagged MainCamera.</summary>
        public static Camera main => Engine.present.Where(go => go.tag == "MainCamera")
            .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 ScreenToWorldPoint(Vector3 p) {
            Vector3 pos = transform.position;
            return new Vector3(pos.x + (p.x / Engine.width - 0.5f) * 2 * orthographicSize * aspect,
                               pos.y + (p.y / Engine.height - 0.5f) * 2 * orthographicSize, pos.z + p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p) {
            return ScreenToWorldPoint(new Vector3(p.x * Engine.width, p.y * Engine.height, p.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 p) {
            Vector3 pos = transform.position;
            return new Vector2(((p.x - pos.x) / (2 * orthographicSize * aspect) + 0.5f) * Engine.width,
                               ((p.y - pos.y) / (2 * orthographicSize) + 0.5f) * Engine.height);
        }
    }

    public class Renderer : Component {
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer {
    }

    public class SpriteRenderer : Renderer {
        public Sprite sprite;

        /// <summary>The sprite's size, turned and scaled by the transform.</summary>
        public Bounds bounds => transform.WorldBounds(sprite == null ? Vector2.zero : sprite.size);
    }

    public class TextMesh : Component {
        public string text;
    }

    public class BoxCollider : Component {
        public Vector3 size = Vector3.one;

        internal Bounds bounds => transform.WorldBounds(size);
    }

    /// <summary>A blank texture: art is a placeholder here.</summary>
    public class Texture2D : Object {
        public Texture2D(int width, int height) {
        }
    }

    public class Sprite : Object {
        internal Vector2 size;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
            return new Sprite { size = new Vector2(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit), name = "" };
        }
    }

    /// <summary>Keeps the state it was last sent to, by a cross-fade or a trigger.</summary>
    public class Animator : Behaviour {
        public string state = "Normal";

        public void CrossFade(string stateName, float transitionDuration) {
            state = stateName;
        }

        public void SetTrigger(string name) {
            state = name;
        }

        public void Update(float deltaTime) {
        }
    }

    /// <summary>A screen canvas (one with no canvas above it) is as large as the screen.</summary>
    public class Canvas : Behaviour {
        internal static void FitScreen() {
            foreach (GameObject go in Engine.objects.Where(go => go.transform.parent == null && go.GetComponent<Canvas>() != null)) {
                if (go.transform is RectTransform rect) {
                    rect.sizeDelta = new Vector2(Engine.width, Engine.height);
                    rect.position = new Vector3(0.5f * Engine.width, 0.5f * Engine.height, 0);
                }
            }
        }
    }

    /// <summary>The project's layers.</summary>
    public struct LayerMask {
        public static int NameToLayer(string name) {
            switch (name) {
                case "Default": return 0;
                case "IN_HAND": return 8;
                case "ON_BOARD": return 9;
                default: return -1;
            }
        }
    }
}
