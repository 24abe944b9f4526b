using UnityEngine;

namespace SgLib {
    /// <summary>
    /// Sound effects player, MusicManager's sibling. The scene's SoundMuteButton registers so its
    /// sprite follows the mute state: on while the sound is not muted.
    /// </summary>
    public class SoundManager : MonoBehaviour {
        public static SoundManager Instance;
        private AudioSource m_audio;
        private SoundMuteButton m_button;

        private void Awake() {
            Instance = this;
            m_audio = GetComponent<AudioSource>();
        }

        public void SetButton(SoundMuteButton button_) {
            m_button = button_;
            m_button.ChangeSprite(!m_audio.mute);
        }

        public void ToggleMute() {
            m_audio.mute = !m_audio.mute;
            m_button.ChangeSprite(!m_audio.mute);
        }
    }
}
