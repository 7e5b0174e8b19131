using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// QueueClip stores a clip with the volume and loop flag to use once the source is quiet.
/// </summary>
[RequireComponent (typeof (AudioSource))]
public class AudioPlayer : MonoBehaviour
{
    #region Public Classes
    // Queued sound clip
    public class QueueClip
    {
        public QueueClip(AudioClip clip, float vol, bool loop)
        {
            this.clip = clip;
            volume = vol;
            looping = loop;
        }

        public AudioClip Clip
        {
            get { return clip; }
        }

        public float Volume
        {
            get { return volume; }
        }

        public bool Loop
        {
            get { return looping; }
        }

        private AudioClip clip;
        private float volume;
        private bool looping;
    }
    #endregion

    #region Public Methods

    private enum FadeState
    {
        IDLE,
        FADING_IN,
        FADING_OUT
    }
    #endregion

    #region Private Fields
    private AudioSource audioSource;
    private FadeState fadeState;
    private float fadeSeconds;
    private float volumeToFade;
    private float targetVolume;
    private Queue<QueueClip> soundQueue;
    #endregion

    #region Unity Methods
    // Use this for initialization
    void Start ()
    {
        audioSource = GetComponent<AudioSource>();
        fadeState = FadeState.IDLE;

        // Create queue
        soundQueue = new Queue<QueueClip>();
    }

    // Update is called once per frame. Used to handle state of fade
    void Update ()
    {
        // Don't update if:
        // 1. this is in attract mode and this MusicManager component is disabled
        // 2. Has not been initialized yet
        if (audioSource == null || soundQueue == null || !audioSource.enabled)
        {
            return;
        }

        // Adjust volume 
        if (fadeState == FadeState.FADING_OUT)
        {
            // Don't go under targetVolume
            if (audioSource.volume > targetVolume)
            {
                // Linear fade covering volumeToFade in fadeSeconds. From 0.8 over 2 s the volume
                // drops 0.4 per second, about 0.0067 per frame at 60 fps. fadeSeconds must be
                // above zero.
                audioSource.volume -= (volumeToFade * Time.deltaTime / fadeSeconds);

                // Go to target
                if (audioSource.volume < targetVolume)
                {
                    audioSource.volume = targetVolume;
                }
            }

            // Stop fading, end state - Volume reached target
            else
            {
                // Stop audio
                if (audioSource.volume <= 0)
                {
                    audioSource.Stop();

                    // Reset volume
                    audioSource.volume = volumeToFade;
                }

                // Audio is stopped, go to IDLE state
                fadeState = FadeState.IDLE;
            }
        }
        else if (fadeState == FadeState.FADING_IN)
        {
            if (audioSource.volume < targetVolume)
            {
                audioSource.volume += (volumeToFade * Time.deltaTime / fadeSeconds);

                // Go to target
                if (audioSource.volume > targetVolume)
                {
                    audioSource.volume = targetVolume;
                }
            }
            
            // Stop fading, end state - Volume reached target
            else
            {
                // Audio is stopped, go to IDLE state
                fadeState = FadeState.IDLE;
            }
        }

        // Handle queue
        if (soundQueue.Count > 0 && !audioSource.isPlaying)
        {
            QueueClip queueClip = soundQueue.Dequeue();

            // Play next sound
            SetVolume(queueClip.Volume);
            Play(queueClip.Clip, queueClip.Loop);
        }
    }
    #endregion
    
    public void Play(AudioClip clipToPlay, bool looping = false, bool queued = false)
    {
        // Only queue if something is already playing
        if (queued && audioSource.isPlaying)
        {
            QueueClip queueClip = new QueueClip(clipToPlay, audioSource.volume, looping);
            soundQueue.Enqueue(queueClip);
        }
        else
        {
            // PlayOneShot does not assign audioSource.clip, so one-shots leave the clip field as
            // it was and IsPlaying(clip) only matches looping clips.
            audioSource.loop = looping;

            // Play and repeat background looping
            if (looping)
            {
                audioSource.clip = clipToPlay;
                audioSource.Play();
            }
            // Play just once
            else
            {
                audioSource.PlayOneShot(clipToPlay);
            }
        }
    }

    public void Play(string clipToLoadAndPlay, bool looping = false)
    {
        // Load clip from resource
        AudioClip clipToPlay = (AudioClip)Resources.Load(clipToLoadAndPlay);

        Play(clipToPlay, looping);
    }

    public void PlayQueued(AudioClip clipToPlay, float volume, bool looping = false)
    {
        // Always queues, even when idle; Update starts it on the next frame the source is quiet.
        QueueClip queueClip = new QueueClip(clipToPlay, volume, looping);
        soundQueue.Enqueue(queueClip);
    }

    public void Stop()
    {
        // Reset
        fadeState = FadeState.IDLE;

        // Stop the sound
        audioSource.Stop();
    }

    public void StopAll()
    {
        // Clear the queue
        if (soundQueue.Count > 0)
        {
            soundQueue.Clear();
        }

        Stop();
    }

    public void SetVolume(float vol)
    {
        // Out-of-range values are ignored and the volume is left unchanged.
        if (vol >= 0f && vol <= 1f)
        {
            audioSource.volume = vol;
        }
    }

    public float GetVolume()
    {
        float volume = 0.0f;

        // A disabled source reports 0.
        if (audioSource.enabled)
        {
            volume = audioSource.volume;
        }

        return volume;
    }

    public void FadeOut(float timeInSecondsToFade)
    {
        // Only start fade, if currently playing
        if (audioSource.enabled && IsPlaying() == true)
        {
            // Starting level, used for the fade rate and restored after the fade reaches zero.
            volumeToFade = audioSource.volume;

            // User specified time between volume changes
            fadeSeconds = timeInSecondsToFade;

            targetVolume = 0.0f;
            fadeState = FadeState.FADING_OUT;
        }
    }

    public void FadeTo(float desiredVolume, float secondsToFade)
    {
        // Only start fade, if currently playing
        if (audioSource.enabled && IsPlaying() == true && desiredVolume != audioSource.volume)
        {
            // Distance to cover, so every fade takes secondsToFade. For example, 0.2 to 0.8 over 3
            // s moves 0.2 per second.
            volumeToFade = Mathf.Abs(desiredVolume - audioSource.volume);

            // User specified time between volume changes
            targetVolume = desiredVolume;
            fadeSeconds = secondsToFade;

            // Let update handle increasing or decreasing depending on if desired is > than current
            if (desiredVolume > audioSource.volume)
            {
                fadeState = FadeState.FADING_IN;
            }
            else
            {
                fadeState = FadeState.FADING_OUT;
            }
        }
    }

    public bool IsPlaying()
    {
        if (audioSource == null)
        {
            return false;
        }

        return audioSource.isPlaying;
    }

    public bool IsPlaying(AudioClip clipPlaying)
    {
        bool isPlaying = false;

        // Compares the assigned clip, so a clip played as a one-shot never matches.
        if (audioSource.clip == clipPlaying && audioSource.isPlaying == true)
        {
            isPlaying = true;
        }

        return isPlaying;
    }
}
