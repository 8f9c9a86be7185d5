// A stand-in of the Unity engine: UI graphics, text, buttons and their events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        private List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) {
            calls.Add(call);
        }

        public void Invoke() {
            foreach (UnityAction call in calls.ToList()) {
                Engine.Safely(() => call());
            }
        }

        /// <summary>A copy whose listeners are pointed at other targets, as Instantiate needs.</summary>
        internal UnityEvent Remap(Func<object, object> target) {
            UnityEvent copy = new UnityEvent();
            foreach (UnityAction call in calls) {
                copy.calls.Add(call.Target == null ? call : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target(call.Target), call.Method));
            }
            return copy;
        }
    }
}

namespace UnityEngine.UI {
    /// <summary>OnRectTransformDimensionsChange is called when the screen changes size.</summary>
    public class Graphic : MonoBehaviour {
        protected virtual void OnRectTransformDimensionsChange() {
        }

        internal static void ScreenChanged() {
            foreach (Graphic g in Engine.behaviours.OfType<Graphic>().Where(g => g.awoken && g.gameObject.activeInHierarchy).ToList()) {
                Engine.Safely(g.OnRectTransformDimensionsChange);
            }
        }
    }

    public class Text : Graphic {
        public string text;
    }

    public class Button : MonoBehaviour {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public bool interactable = true;

        public Animator animator => GetComponent<Animator>();
    }
}

namespace UnityEngine.EventSystems {
    public class PointerEventData {
        public Vector2 position;
    }

    public interface IPointerDownHandler {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IBeginDragHandler {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler {
        void OnDrag(PointerEventData eventData);
    }
}

namespace TMPro {
    /// <summary>Only here so that the namespace exists; no script uses a type of it.</summary>
    internal class TextMeshPro {
    }
}
