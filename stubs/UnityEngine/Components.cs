// Stand-in for the Unity engine, not the engine itself: assets, sprites, the camera and audio
// keep their state only; nothing is rendered or played on a device.
using System.Linq;

namespace UnityEngine {
    public class Sprite : Object {
    }

    public class AudioClip : Object {
    }

    public class TextAsset : Object {
        public string text { get; }

        public TextAsset(string text_) {
            text = text_;
        }
    }

    public class SpriteRenderer : Component {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>
    /// An orthographic camera on a fixed screen of 1280 x 720 pixels.
    /// </summary>
    public class Camera : Behaviour {
        private const float k_width = 1280;
        private const float k_height = 720;
        public float orthographicSize = 5;

        public static Camera main {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position_) {
            float unitsPerPixel = 2 * orthographicSize / k_height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position_.x - k_width / 2) * unitsPerPixel,
                               centre.y + (position_.y - k_height / 2) * unitsPerPixel,
                               centre.z + position_.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position_) {
            float pixelsPerUnit = k_height / (2 * orthographicSize);
            Vector3 centre = transform.position;
            return new Vector3((position_.x - centre.x) * pixelsPerUnit + k_width / 2,
                               (position_.y - centre.y) * pixelsPerUnit + k_height / 2,
                               position_.z - centre.z);
        }
    }

    /// <summary>
    /// Keeps the state of playback; no sound is made.
    /// </summary>
    public class AudioSource : Behaviour {
        private bool m_paused;
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool mute;
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        public void Play() {
            isPlaying = true;
            m_paused = false;
        }
        public void Pause() {
            m_paused = isPlaying;
            isPlaying = false;
        }
        public void UnPause() {
            isPlaying = isPlaying || m_paused;
            m_paused = false;
        }
        public void Stop() {
            isPlaying = false;
            m_paused = false;
        }
    }
}

namespace UnityEngine.Serialization {
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : System.Attribute {
        public FormerlySerializedAsAttribute(string oldName_) {
        }
    }
}
