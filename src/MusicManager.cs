using UnityEngine;

/// <summary>
/// Single persistent music player. Later copies hand their track to the first instance and then
/// remove themselves.
/// </summary>
public class MusicManager : MonoBehaviour {
    public static MusicManager Instance;

    public static float m_volume = 1.0f;
    public AudioClip m_musicTrack;
    private AudioSource m_audio;
    private MusicMuteButton m_button;

    private void Awake() {
        m_audio = GetComponent<AudioSource>();
        //if an instance of the music manager already exists, send it the new track and destroy itself
        if(Instance) {
            Instance.ChangeMusic(m_musicTrack);
            // DestroyImmediate removes the duplicate at once, so only one AudioSource keeps
            // playing across scenes.
            DestroyImmediate(gameObject);
        }
        else {
            //if this is the first music manager, play the specified track and persist through scene changes
            Instance = this;
            ChangeMusic(m_musicTrack);
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// A volume_ of -1 means use the shared static m_volume. Any other value is applied as given.
    /// </summary>
    public void ChangeMusic(AudioClip track_, bool loop_ = true, float volume_ = -1) {
        //if the new track is different, play it
        if(track_ != m_audio.clip) {
            m_audio.clip = track_;
            m_audio.loop = loop_;
            m_audio.Play();
        }
        //if we want default volume, set volume
        if(volume_ == -1) {
            m_audio.volume = m_volume;
        }
        //otherwise, change to new volume
        else {
            m_audio.volume = volume_;
        }   
    }

    public void PauseMusic() {
        m_audio.Pause();
        if(m_button) m_button.ChangeSprite(false);
    }
    public void ResumeMusic() {
        m_audio.UnPause();
        if(m_button) m_button.ChangeSprite(true);
    }
    public void StopMusic() {
        m_audio.Stop();
    }
    public void ToggleMusic() {
        m_audio.mute = !m_audio.mute;
        m_button.ChangeSprite(!m_audio.mute);
    }
    /// <summary>
    /// Registers the scene's mute button and syncs its sprite to the current state. The sprite is
    /// on while the music is not muted.
    /// </summary>
    public void SetButton(MusicMuteButton button_) {
        m_button = button_; 
        m_button.ChangeSprite(!m_audio.mute);
    }

    public void ChangePitch(float pitch_) {
        m_audio.pitch = pitch_;
    }
}
