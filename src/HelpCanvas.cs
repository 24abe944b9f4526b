using UnityEngine;
using UnityEngine.UI;

public class HelpCanvas : MonoBehaviour {
    public Text m_title;				// Title of the help canvas
    public Text m_description;			// Actual description
    public Image m_image;				// An image to go along with some explanation
    public GameObject m_turnOff;		// When the help text is already on, this option allows turning it off
	
    void Start () {
        this.gameObject.SetActive (false);
    }

    public void SetData(string title_, string description_, Sprite image_) {
        m_title.text = title_;
        m_description.text = description_;
        m_image.sprite = image_;
        // With no sprite the Image would draw a plain rectangle, so it is disabled instead.
        if (m_image.sprite == null) {
            m_image.enabled = false;
        }
        else {
            m_image.enabled = true;
        }

        // The turn-off control is optional; new data always starts with it hidden.
        if (m_turnOff != null) {
            TurnOff (false);
        }
    }

    public void TurnOff(bool off_) {
        m_turnOff.SetActive (off_);
    }
}
