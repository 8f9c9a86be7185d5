// A stand-in of the Unity player: it makes the first scene, then runs frames as commands, one a line,
// tell it to. Tests drive the same player through its methods.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine {
    public static class Player {
        private static GameObject dragged;

        /// <summary>
        /// Drops every object there is and makes the first scene. Settings: PLAYER_SEED seeds Random,
        /// PLAYER_DATA_PATH is Application.persistentDataPath.
        /// </summary>
        public static void Start(IDictionary<string, Action> scenes, IDictionary<string, Func<GameObject>> prefabs, string first) {
            Engine.scenes = new Dictionary<string, Action>(scenes);
            Resources.prefabs = new Dictionary<string, Func<GameObject>>(prefabs);
            string seed = Environment.GetEnvironmentVariable("PLAYER_SEED");
            if (seed != null) {
                Random.InitState(int.Parse(seed));
            }
            Engine.dataPath = Environment.GetEnvironmentVariable("PLAYER_DATA_PATH") ??
                System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "player");
            Directory.CreateDirectory(Engine.dataPath);
            Engine.quit = false;
            Engine.width = 1280;
            Engine.height = 720;
            Engine.destroyQueue.Clear();
            Engine.nextScene = null;
            dragged = null;
            Engine.Load(first, true);
        }

        public static bool quit => Engine.quit;

        public static void Wait(float seconds) {
            // Each waited second counts as 60 frames, so 0.5 runs 30 frames.
            for (int i = Mathf.RoundToInt(seconds * 60); i > 0; i--) {
                Engine.Frame();
            }
        }

        /// <summary>Taps the active, interactable button named so (or by a path ending so) or labelled so.</summary>
        public static bool Press(string name) {
            Button button = Engine.behaviours.OfType<Button>().LastOrDefault(b => b.awoken && b.interactable && b.gameObject.activeInHierarchy &&
                (PathOf(b.transform).EndsWith("/" + name) || b.GetComponentInChildren<Text>()?.text == name));
            if (button == null) {
                Console.Error.WriteLine("no button to press: " + name);
                return false;
            }
            // The click skips Unity's EventSystem and pointer events: the Pressed trigger is set,
            // then onClick is invoked directly.
            button.animator?.SetTrigger("Pressed");
            button.onClick.Invoke();
            Engine.Frame();
            return true;
        }

        /// <summary>
        /// The pointer goes down at a screen point: onto the topmost object with a collider there, or
        /// else it begins a drag of the screen-wide drag handler.
        /// </summary>
        public static void Down(float x, float y) {
            Input.mousePosition = new Vector3(x, y, 0);
            PointerEventData data = new PointerEventData { position = new Vector2(x, y) };
            Camera camera = Camera.main;
            Vector2 world = camera == null ? Vector2.zero : camera.ScreenToWorldPoint(Input.mousePosition);
            BoxCollider hit = camera == null ? null : Engine.present
                .Select(go => go.GetComponent<BoxCollider>()).Where(c => c && c.bounds.Contains2D(world))
                .OrderBy(c => c.GetComponent<Renderer>()?.sortingOrder ?? 0).LastOrDefault();
            if (hit != null) {
                dragged = null;
                foreach (IPointerDownHandler h in hit.gameObject.components.OfType<IPointerDownHandler>().ToList()) {
                    Engine.Safely(() => h.OnPointerDown(data));
                }
            } else {
                // With nothing hit, the drag goes to the first active object, in creation order,
                // that has a begin-drag handler, wherever the pointer is. Unity's EventSystem
                // instead sends it to the object under the pointer.
                dragged = Engine.objects.FirstOrDefault(go => go.activeInHierarchy && go.GetComponent<IBeginDragHandler>() != null);
                dragged?.GetComponent<IBeginDragHandler>().OnBeginDrag(data);
            }
            Engine.Frame();
        }

        public static void Move(float x, float y) {
            Input.mousePosition = new Vector3(x, y, 0);
            if (dragged) {
                PointerEventData data = new PointerEventData { position = new Vector2(x, y) };
                Engine.Safely(() => dragged.GetComponent<IDragHandler>()?.OnDrag(data));
            }
            Engine.Frame();
        }

        public static void Up() {
            dragged = null;
            Input.mouseUp = true;
            Engine.Frame();
            Input.mouseUp = false;
        }

        public static void Key(KeyCode key) {
            Input.keyDown = key;
            Engine.Frame();
            Input.keyDown = KeyCode.None;
        }

        /// <summary>Two touches, the first at the pointer, turn by the given degrees in one frame.</summary>
        public static void Twist(float degrees) {
            Vector2 p = Input.mousePosition;
            float r = degrees * Mathf.Deg2Rad;
            Vector2 now = new Vector2(100 * Mathf.Cos(r), 100 * Mathf.Sin(r));
            Input.touches = new[] {
                new Touch { position = p },
                new Touch { position = p + now, deltaPosition = now - new Vector2(100, 0) }
            };
            Engine.Frame();
            Input.touches = new Touch[0];
        }

        public static void Screen(int width, int height) {
            Engine.width = width;
            Engine.height = height;
            Canvas.FitScreen();
            Graphic.ScreenChanged();
            Engine.Frame();
        }

        /// <summary>
        /// Each active object that shows something, under its parents: world and screen position,
        /// its turn, its sprite or text, and a button's animator state and whether it can be pressed.
        /// </summary>
        public static string Show() {
            StringBuilder text = new StringBuilder();
            foreach (GameObject go in Engine.objects.Where(go => go.transform.parent == null).ToList()) {
                Show(go.transform, "", text);
            }
            return text.ToString();
        }

        private static void Show(Transform t, string indent, StringBuilder text) {
            GameObject go = t.gameObject;
            if (!go.activeInHierarchy || !t.Tree().Any(c => Shows(c.gameObject) && c.gameObject.activeInHierarchy)) {
                return;
            }
            text.Append(indent).Append(go.name);
            if (Shows(go)) {
                bool ui = t.GetComponentInParent<Canvas>() != null;
                Vector3 pos = t.position;
                Vector2 screen = ui || Camera.main == null ? pos : Camera.main.WorldToScreenPoint(pos);
                text.Append(": at ").Append(((Vector2)pos).ToString()).Append(" screen (")
                    .Append(Mathf.RoundToInt(screen.x)).Append(", ").Append(Mathf.RoundToInt(screen.y)).Append(')');
                if (Mathf.RoundToInt(t.eulerAngles.z) % 360 != 0) {
                    text.Append(" turned ").Append(Mathf.Text(t.eulerAngles.z));
                }
                string shown = go.GetComponent<SpriteRenderer>()?.sprite?.name;
                if (shown != null) {
                    text.Append(" sprite ").Append(shown);
                }
                shown = go.GetComponent<Text>()?.text ?? go.GetComponent<TextMesh>()?.text;
                if (shown != null) {
                    text.Append(" text \"").Append(shown).Append('"');
                }
                Button button = go.GetComponent<Button>();
                if (button != null) {
                    text.Append(" button ").Append(button.animator?.state).Append(button.interactable ? ", can press" : ", can't press");
                }
            }
            text.AppendLine();
            foreach (Transform child in t.children.ToList()) {
                Show(child, indent + "  ", text);
            }
        }

        private static bool Shows(GameObject go) {
            return go.GetComponent<SpriteRenderer>()?.sprite != null || go.GetComponent<Text>() != null ||
                go.GetComponent<TextMesh>() != null || go.GetComponent<Button>() != null;
        }

        private static string PathOf(Transform t) => t == null ? "" : PathOf(t.parent) + "/" + t.name;

        /// <summary>Reads commands until Application.Quit or the end of input.</summary>
        public static void Run(TextReader input, TextWriter output) {
            string line;
            while (!Engine.quit && (line = input.ReadLine()) != null) {
                string[] words = line.Trim().Split(' ', 2);
                string rest = words.Length > 1 ? words[1].Trim() : "";
                float[] n = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries)
                    .Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
                try {
                    switch (words[0]) {
                        case "": break;
                        case "press": Press(rest); break;
                        case "down": Down(n[0], n[1]); break;
                        case "move": Move(n[0], n[1]); break;
                        case "up": Up(); break;
                        case "key": Key(Enum.Parse<KeyCode>(rest, true)); break;
                        case "twist": Twist(n[0]); break;
                        case "wait": Wait(n[0]); break;
                        case "screen": Screen((int)n[0], (int)n[1]); break;
                        case "show": output.Write(Show()); break;
                        default: Console.Error.WriteLine("unknown command: " + line); break;
                    }
                } catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException) {
                    Console.Error.WriteLine("bad command: " + line);
                }
                output.Flush();
            }
        }
    }
}
