/*
 * Checks the scene's music, sound, help canvas and camera by calling their public methods directly
 * and reading the audio source, sprites, texts and camera they change. Program.Frames runs where a
 * test needs frames to have passed first, and the music test unloads and rebuilds the scene to
 * follow the music manager across scenes.
 */
using SgLib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Music, the sound mute, the help canvas and the camera in the example's scene.
/// </summary>
public class InterfaceTests : SceneTest {
    [Fact]
    public void FirstMusicManagerIsKeptAcrossScenesAndTakesTheNextScenesTrack() {
        // The first manager outlives the unload, and the rebuilt scene's manager doesn't replace
        // it: one manager and one playing source remain, now on the new scene's clip.
        MusicManager first = MusicManager.Instance;
        AudioSource audio = first.GetComponent<AudioSource>();
        AudioClip firstTrack = audio.clip;
        Assert.True(audio.isPlaying);

        Engine.UnloadScene();
        Assert.True(first);
        Scene.Build();
        Assert.Same(first, MusicManager.Instance);
        Assert.Single(Object.FindObjectsOfType<MusicManager>());
        Assert.NotSame(firstTrack, audio.clip);
        Assert.Single(Object.FindObjectsOfType<AudioSource>(), source => source.isPlaying);
    }

    [Fact]
    public void MusicControlsAndMuteButtonActOnTheOneSource() {
        Program.Frames(1);
        MusicManager music = MusicManager.Instance;
        AudioSource audio = music.GetComponent<AudioSource>();
        // Passing the clip already playing leaves loop true although false is given, and only sets
        // the volume; called without a volume it returns to m_volume. Only the new clip takes loop
        // false.
        music.ChangeMusic(audio.clip, false, 0.3f);
        Assert.True(audio.loop);
        Assert.Equal(0.3f, audio.volume);
        music.ChangeMusic(audio.clip);
        Assert.Equal(MusicManager.m_volume, audio.volume);
        AudioClip other = new AudioClip();
        music.ChangeMusic(other, false);
        Assert.Same(other, audio.clip);
        Assert.False(audio.loop);
        music.PauseMusic();
        Assert.False(audio.isPlaying);
        music.ResumeMusic();
        Assert.True(audio.isPlaying);
        music.ChangePitch(1.5f);
        Assert.Equal(1.5f, audio.pitch);
        music.StopMusic();
        Assert.False(audio.isPlaying);

        MusicMuteButton button = Find<MusicMuteButton>("MusicMuteButton");
        // Each toggle flips the source's mute and swaps the button image between the off and on
        // sprites.
        button.ToggleMute();
        Assert.True(audio.mute);
        Assert.Same(button.m_spriteToggle.m_offSprite, Find<Image>("MusicMuteButton").sprite);
        button.ToggleMute();
        Assert.False(audio.mute);
        Assert.Same(button.m_spriteToggle.m_onSprite, Find<Image>("MusicMuteButton").sprite);
    }

    [Fact]
    public void SoundMuteButtonRegistersWheneverEnabledAndMutesTheSoundEffects() {
        SoundMuteButton button = Find<SoundMuteButton>("SoundMuteButton");
        Assert.True(button.m_spriteToggle.m_on);
        button.ToggleMute();
        Assert.True(Find<AudioSource>("SoundManager").mute);
        Assert.Same(button.m_spriteToggle.m_offSprite, Find<Image>("SoundMuteButton").sprite);

        // Re-enabling makes the toggle show off again, following the muted sound effects rather
        // than the SetSprite(true) made while inactive.
        button.gameObject.SetActive(false);
        button.m_spriteToggle.SetSprite(true);
        button.gameObject.SetActive(true);
        Assert.False(button.m_spriteToggle.m_on);
    }

    [Fact]
    public void HelpCanvasHidesAtStartAndShowsTheDataItIsGiven() {
        HelpCanvas help = Object.FindObjectOfType<HelpCanvas>();
        Program.Frames(1);
        Assert.False(help.gameObject.activeSelf);

        // SetData hides the turn-off object, and a null sprite disables the image until a sprite
        // is given.
        help.TurnOff(true);
        Assert.True(help.m_turnOff.activeSelf);
        help.SetData("Ports", "A harbour must reach a port.", null);
        Assert.Equal("Ports", help.m_title.text);
        Assert.Equal("A harbour must reach a port.", help.m_description.text);
        Assert.False(help.m_image.enabled);
        Assert.False(help.m_turnOff.activeSelf);
        Sprite sprite = new Sprite();
        help.SetData("Mines", "Mines score minerals.", sprite);
        Assert.Same(sprite, help.m_image.sprite);
        Assert.True(help.m_image.enabled);
    }

    [Fact]
    public void CameraTakesItsZoomEveryFrameAndSeesUiOnlyWhereTwoElementsMeet() {
        Program.Frames(1);
        Object.FindObjectOfType<CameraController>().m_zoom = 10;
        Program.Frames(1);
        Assert.Equal(10, Camera.main.orthographicSize);

        // The pointer at (1220, 660) lies inside the rectangle from (1200, 640) to (1260, 700)
        // once it is given to the sound button.
        Input.mousePosition = new Vector3(1220, 660, 0);
        Assert.False(CameraController.IsPointerOverUIObject());
        Find<Image>("SoundMuteButton").screenRect = new Rect(1200, 640, 60, 60);
        Assert.True(CameraController.IsPointerOverUIObject());
    }
}
