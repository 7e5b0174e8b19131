/*
 * A component that plays looping background music through an AudioPlayer on the same GameObject
 * and reacts to scene loads. Start subscribes to SceneManager.sceneLoaded, loads two music clips
 * into a dictionary and keeps the object across scene changes. Each later scene load is mapped by
 * build index to starting the first theme, fading out, or nothing. Volume and fade calls pass
 * straight to the AudioPlayer.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    #region Public Fields
    public enum Clips
    {
        MUSIC1, 
        MUSIC2
    }

    /// <summary>
    /// Starts at 0.8, the same value PlayMusic uses when no volume is given.
    /// </summary>
    public static float DefaultMusicVolume = ambientBowlingAlleyVolume;
    #endregion

    #region Unity Methods
    // Use this for initialization
    void Start () {

        UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;
        audioPlayer = GetComponent<AudioPlayer>();

        // Load audio clips
        musicClips = new Dictionary<Clips, AudioClip>();

        AudioClip clip1 = Resources.Load(AudioClip1) as AudioClip;
        musicClips.Add(Clips.MUSIC1, clip1);

        AudioClip clip2 = Resources.Load(AudioClip2) as AudioClip;
        musicClips.Add(Clips.MUSIC2, clip2);

        // Cause this not to be destroyed when switching to a different scene
        GameObject.DontDestroyOnLoad(this);
    }

    #endregion

    /// <summary>
    /// React to scene activation
    /// </summary>
    /// <param name="scene"></param>
    /// <param name="loadSceneMode"></param>
    private void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode loadSceneMode)
    {
        // Build indexes 1 and 4 fade out over half a second, 2 starts the first theme and 3 fades
        // out over 0.4 seconds. Index 0 and any other index change nothing.
        switch (scene.buildIndex)
        {
            case 0: // Boot
                break;
            case 1: // CoinReset
                FadeOut(0.5f);
                break;
            case 2: // AttractMode
                StartMenu();
                break;
            case 3: // StartMenu
                StartGame();
                break;
            case 4: // AttractBowl, Switch back to Attract Music
                FadeOut(0.5f);
                break;
            default:
                break;
        }
    }

    #region Public Methods
    public void SetVolume(float vol)
    {
        audioPlayer.SetVolume(vol);
    }

    public float GetVolume()
    {
        return audioPlayer.GetVolume();
    }

    public void FadeOut(float fadeSeconds)
    {
        // This goes through AudioPlayer.FadeTo, which starts a fade only while the source is
        // enabled and playing and its volume is not already 0.
        audioPlayer.FadeTo(0, fadeSeconds);
    }

    public void FadeTo(float desiredVolume, float fadeSeconds)
    {
        audioPlayer.FadeTo(desiredVolume, fadeSeconds);
    }

    public void PlayMusic(Clips clipToPlay, float volume = ambientBowlingAlleyVolume)
    {
        // Don't restart clip if it is already playing
        AudioClip clip = null;
        // An unknown key leaves clip null. If the requested clip is already playing, nothing
        // changes, so repeated calls do not restart the music.
        musicClips.TryGetValue(clipToPlay, out clip);

        if (!audioPlayer.IsPlaying(clip))
        {
            if (audioPlayer.IsPlaying())
            {
                audioPlayer.Stop();
            }

            // AudioPlayer.SetVolume ignores values outside 0 to 1 and keeps the previous volume.
            audioPlayer.SetVolume(volume);
            audioPlayer.Play(clip, LOOPING);
        }
    }

    public void Stop()
    {
        audioPlayer.Stop();
    }
    #endregion

    #region Private Methods

    // Scene "AttractMode"
    private void StartMenu()
    {
        audioPlayer.Stop();

        // Start the Ambient Music loop inthe background
        PlayMusic(Clips.MUSIC1, ambientBowlingAlleyVolume);
    }

    // Scene "StartMenu"
    private void StartGame()
    {
        this.FadeOut(0.4f);
    }
    #endregion

    #region Private Fields
    private const bool LOOPING = true;

    private Dictionary<Clips, AudioClip> musicClips;
    private AudioPlayer audioPlayer;

    private readonly string AudioClip1 = "Audio/Music/FGB_Theme1";
    private readonly string AudioClip2 = "Audio/Music/FGB_Theme2";
    private const float ambientBowlingAlleyVolume = 0.8f;
    #endregion
}
