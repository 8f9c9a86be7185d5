// A stand-in of the Unity engine: input, time, the application, logging, attributes and scenes.
using System;

namespace UnityEngine {
    public enum KeyCode {
        None, Space, Return, Escape,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public struct Touch {
        public Vector2 position, deltaPosition;
    }

    /// <summary>Set by the player for one frame at a time.</summary>
    public static class Input {
        internal static bool mouseUp;
        internal static KeyCode keyDown;

        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;

        /// <summary>
        /// Only button 0 can report a release in this stub, unlike Unity, which also reports the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == keyDown;
        public static Touch GetTouch(int index) => touches[index];
    }

    /// <summary>A fixed frame of 1/60 s.</summary>
    public static class Time {
        public static float deltaTime => 1f / 60;
    }

    public enum RuntimePlatform {
        LinuxPlayer, Android, IPhonePlayer
    }

    public static class Application {
        /// <summary>
        /// Always LinuxPlayer here, unlike Unity, which gives the platform the player actually runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath => Engine.dataPath;

        public static void Quit() {
            Engine.quit = true;
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.Out.WriteLine(message);
        }

        public static void LogError(object message) {
            Console.Error.WriteLine(message);
        }

        /// <summary>Printed as a line of the log.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) {
            Log("DrawLine " + start + " " + end + " " + color);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteAlways : Attribute {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute {
        /// <summary>
        /// The limits are dropped in this stub, unlike Unity's RangeAttribute, which keeps them in
        /// its min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute {
        public string fileName, menuName;
        public int order;
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name;
    }

    /// <summary>LoadScene takes effect at the end of the frame.</summary>
    public static class SceneManager {
        public static void LoadScene(string name) {
            Engine.nextScene = name;
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
