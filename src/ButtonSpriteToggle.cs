/*
 * Shows one of two sprites on a UI Image based on an on/off flag. ToggleSprite flips the flag,
 * SetSprite forces it, and both redraw through SwitchSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSpriteToggle : MonoBehaviour {
    public Sprite m_onSprite;
    public Sprite m_offSprite;
    public Image m_renderer;
    public bool m_on = false;
    private void Awake() {
        // Replaces any Image assigned in the inspector, so the Image must be on this same object.
        m_renderer = GetComponent<Image>();
    }

    public void ToggleSprite() {
        m_on = !m_on;
        SwitchSprite();
    }
    public void SetSprite(bool on_) {
        m_on = on_;
        SwitchSprite();
    }

    private void SwitchSprite() {
        if(m_on) {
            m_renderer.sprite = m_onSprite;
        }
        else {
            m_renderer.sprite = m_offSprite;
        }
    }
}
