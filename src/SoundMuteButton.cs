/*
 * UI button that registers with SoundManager each time it is enabled, forwards mute toggles to it,
 * and shows the state it sends back.
 */
using UnityEngine;
using SgLib;

public class SoundMuteButton : MonoBehaviour {
    public static SoundMuteButton Instance;
    public ButtonSpriteToggle m_spriteToggle;

    private void OnEnable() {
        SoundManager.Instance.SetButton(this);
    }

    public void ChangeSprite(bool result_) {
        m_spriteToggle.SetSprite(result_);
    }

    public void ToggleMute() {
        SoundManager.Instance.ToggleMute();
    }
}
