/*
 * UI button that registers with MusicManager on start, sends mute toggles to it, and shows the
 * state it reports back.
 */
using UnityEngine;

public class MusicMuteButton : MonoBehaviour {
    public ButtonSpriteToggle m_spriteToggle;
    void Start() {
        MusicManager.Instance.SetButton(this);
    }

    public void ChangeSprite(bool result_) {
        m_spriteToggle.SetSprite(result_);
    }

    public void ToggleMute() {
        MusicManager.Instance.ToggleMusic();
    }
}
