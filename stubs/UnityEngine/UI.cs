// Stand-in for the Unity engine, not the engine itself: UI elements that keep their state, and the
// event system's ray cast over their screen rectangles.
using System.Collections.Generic;

namespace UnityEngine.UI {
    /// <summary>
    /// A UI element. screenRect, which the scene gives it, is where it lies on the screen.
    /// </summary>
    public class Graphic : MonoBehaviour {
        public Rect screenRect;
    }

    public class Text : Graphic {
        public string text;
    }

    public class Image : Graphic {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems {
    public class EventSystem : MonoBehaviour {
        public static EventSystem current { get; set; }

        private void OnEnable() {
            current = this;
        }

        /// <summary>
        /// One result for each active, enabled UI element whose screen rectangle holds the pointer.
        /// </summary>
        public void RaycastAll(PointerEventData eventData_, List<RaycastResult> raycastResults_) {
            raycastResults_.Clear();
            foreach(UI.Graphic graphic in FindObjectsOfType<UI.Graphic>()) {
                if(graphic.enabled && graphic.screenRect.Contains(eventData_.position)) {
                    raycastResults_.Add(new RaycastResult { gameObject = graphic.gameObject });
                }
            }
        }
    }

    public class PointerEventData {
        public Vector2 position { get; set; }

        public PointerEventData(EventSystem eventSystem_) {
        }
    }

    public struct RaycastResult {
        public GameObject gameObject;
    }
}
