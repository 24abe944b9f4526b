using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows m_text for m_showTime seconds. Only the text hides, so the object stays findable.
/// </summary>
public class WarningText : MonoBehaviour {
    public Text m_text;
    public float m_showTime = 1f;
    private float m_timeLeft;

    void Start() {
        m_text.enabled = false;
    }

    void Update() {
        if(m_timeLeft > 0) {
            m_timeLeft -= Time.deltaTime;
            if(m_timeLeft <= 0) {
                m_text.enabled = false;
            }
        }
    }

    public void ShowText() {
        m_text.enabled = true;
        m_timeLeft = m_showTime;
    }
}
