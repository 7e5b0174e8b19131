/*
 * A component that plays announcer voice lines through the single AudioSource on its GameObject.
 * Start loads the named clips and five replay lines from Resources. Public methods play the
 * next-up, beer frame and welcome lines on request. OnEnable and OnDisable subscribe to the
 * time-out and replay-started events from EventManager. Every play call replaces the source's
 * current clip, so a new line cuts off the one already playing.
 */
using System.Collections.Generic;
using UnityEngine;

public class Announcer : MonoBehaviour
{
    #region Unity Methods
    // Use this for initialization
    void Start () {
        audioSource = GetComponent<AudioSource>();
        nextUpClip = Resources.Load(ClipAnnouncerNextUp) as AudioClip;
        beerFrameClip = Resources.Load(ClipAnnouncerBeerFrame) as AudioClip;
        timesUpClip = Resources.Load(ClipAnnouncerTimesUp) as AudioClip;
        welcomeClip = Resources.Load(ClipAnnouncerWelcome) as AudioClip;

        // Load clips
        replayClips = new List<AudioClip>();
        AudioClip clip = Resources.Load(ClipAnnouncerReplay1) as AudioClip;
        replayClips.Add(clip);
        clip = Resources.Load(ClipAnnouncerReplay2) as AudioClip;
        replayClips.Add(clip);
        clip = Resources.Load(ClipAnnouncerReplay3) as AudioClip;
        replayClips.Add(clip);
        clip = Resources.Load(ClipAnnouncerReplay4) as AudioClip;
        replayClips.Add(clip);
        clip = Resources.Load(ClipAnnouncerReplay5) as AudioClip;
        replayClips.Add(clip);

        replayIndex = 0;
    }

    public void NextUp()
    {
        audioSource.clip = nextUpClip;
        audioSource.Play();
    }

    public void BeerFrame()
    {
        audioSource.clip = beerFrameClip;
        audioSource.Play();
    }

    public void Welcome()
    {
        audioSource.clip = welcomeClip;
        audioSource.Play();
    }

    public void Stop()
    {
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }
    }

    void OnEnable()
    {
        // Listening starts each time the component is enabled and stops when it is disabled, so
        // events raised while disabled play nothing.
        EventManager.StartListening(EventManager.EventID.TIME_OUT, GameTimeOut);
        EventManager.StartListening(EventManager.EventID.REPLAY_STARTED, ReplayStarted);
    }

    void OnDisable()
    {
        EventManager.StopListening(EventManager.EventID.TIME_OUT, GameTimeOut);
        EventManager.StopListening(EventManager.EventID.REPLAY_STARTED, ReplayStarted);
    }

    private void GameTimeOut()
    {
        audioSource.clip = timesUpClip;
        audioSource.Play();
    }

    private void ReplayStarted()
    {
        // Replay lines cycle in load order: with five clips the index runs 0 to 4, and the sixth
        // replay plays index 0 again.
        audioSource.clip = replayClips[replayIndex];
        audioSource.Play();

        ++replayIndex;

        if (replayIndex >= replayClips.Count)
        {
            replayIndex = 0;
        }
    }

    private void ReplayEnded()
    {
        audioSource.Stop();
    }
    #endregion

    #region Private Fields
    /// <summary>
    /// Paths are relative to a Resources folder; for a missing path, Resources.Load with as
    /// AudioClip gives null.
    /// </summary>
    private const string ClipAnnouncerNextUp = "Audio/Announcer/FGB_Anncr_NextUp";
    private const string ClipAnnouncerBeerFrame = "Audio/Announcer/FGB_Anncr_BeerFrame";
    private const string ClipAnnouncerTimesUp = "Audio/Announcer/FGB_Anncr_TimesUp";

    private const string ClipAnnouncerReplay1 = "Audio/Announcer/FGB_Anncr_LetsSeeThatAgain";
    private const string ClipAnnouncerReplay2 = "Audio/Announcer/FGB_Anncr_Replay2";
    private const string ClipAnnouncerReplay3 = "Audio/Announcer/FGB_Anncr_TakeAnotherLook";
    private const string ClipAnnouncerReplay4 = "Audio/Announcer/FGB_Anncr_TimeForAReplay";
    private const string ClipAnnouncerReplay5 = "Audio/Announcer/FGB_Anncr_WatchItAgain";

    private const string ClipAnnouncerWelcome = "Audio/Announcer/FGB_Anncr_Welcome";

    private AudioSource audioSource;
    private AudioClip nextUpClip;
    private AudioClip beerFrameClip;
    private AudioClip timesUpClip;
    private List<AudioClip> replayClips;
    private AudioClip welcomeClip;

    private int replayIndex;
    #endregion
}
