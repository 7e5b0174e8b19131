/*
 * Plays a looping alley ambience and, while the bowler stands ready, random voice-over clips
 * separated by a pause. EventManager events drive a small state machine: READY_TO_THROW starts the
 * wait, the backswing, throw and time-out events return to IDLE, and Update alternates between
 * WAIT and PLAYING_RANDOM_VO. Clips are drawn from a shuffle bag of indices, so none repeats
 * within a round until every clip has been picked once. Outside callers use PlayBowlingAmbient and
 * StopBowlingAmbient, which also start or stop the PinBall audio source on lane_01.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmbientManager : MonoBehaviour
{
    private const float TimeBetweenRandomVO = 3.0f;
    private const float RandomVOVolume = 0.35f;
    private const float BowlingAlleyAmbientVolume = 0.63f;

    private enum State { IDLE,                     // Do nothing
                         PLAYING_RANDOM_VO,        // Playing a random vo
                         WAIT                      // Wait a bit and play random vo           
    }

    private State state;

    private AudioClip ambientAlleyLoop;
    private AudioSource ambientAlleyAudioSource;
    private AudioSource randomVOAudioSource;
    private List<AudioClip> randomVO;
    /// <summary>
    /// Indices into randomVO not yet played in the current round. Each pick is removed, and the
    /// list is refilled once it is empty.
    /// </summary>
    private List<int> randomVOIndex;
    /// <summary>
    /// Time.time from which the pause before the next clip is measured.
    /// </summary>
    private float timeAtLastVO;

    // Use this for initialization
    void Start()
    {
        ambientAlleyAudioSource = gameObject.AddComponent<AudioSource>();
        randomVOAudioSource = gameObject.AddComponent<AudioSource>();

        ambientAlleyLoop = (AudioClip)Resources.Load("Audio/FX/FGB_AmbientLooping", typeof(AudioClip));

        // Load random VO
        randomVO = new List<AudioClip>();
        randomVOIndex = new List<int>();
        AudioClip[] randomClips = Resources.LoadAll<AudioClip>("Audio/RandomVO");
        foreach(AudioClip clip in randomClips)
        {
            randomVO.Add(clip);
        }
        // Adult clips are added only when family mode is off, so the size of randomVO depends on
        // that setting at Start.
        if (!Settings.Instance.FamilyMode)
        {
            AudioClip[] adultClips = Resources.LoadAll<AudioClip>("Audio/RandomVOAdult");
            foreach (AudioClip clip in adultClips)
            {
                randomVO.Add(clip);
            }
        }

        ResetRandomVOIndexes();

        timeAtLastVO = 0.0f;

        state = State.IDLE;
    }

    // Update is called once per frame
    void Update()
    {
        switch(state) {
            case State.IDLE:
                break;

            case State.WAIT:
                // Example: with 5 clips and randomVOIndex [0,1,2,3,4], Random.Range(0, 5)
                // returning 2 plays clip 2 and leaves [0,1,3,4].
                if (Time.time > timeAtLastVO + TimeBetweenRandomVO)
                {
                    int randomIdx = UnityEngine.Random.Range(0, randomVOIndex.Count);
                    int vo = randomVOIndex[randomIdx];
                    randomVOIndex.RemoveAt(randomIdx);
                    if (randomVOIndex.Count == 0)
                    {
                        ResetRandomVOIndexes();
                    }

                    AudioClip randomVOToPlay = randomVO[vo];
                    randomVOAudioSource.volume = RandomVOVolume;
                    randomVOAudioSource.clip = randomVOToPlay;
                    randomVOAudioSource.Play();
                    state = State.PLAYING_RANDOM_VO;
                }
                break;

            case State.PLAYING_RANDOM_VO:
                // The next pause is timed from the end of the clip, not its start, so clips are at
                // least TimeBetweenRandomVO seconds apart.
                if (!randomVOAudioSource.isPlaying) 
                {
                    timeAtLastVO = Time.time;
                    state = State.WAIT;
                }
                break;
        }
    }

    public void PlayBowlingAmbient()
    {
        // The guard keeps repeated calls from restarting the loop and the pin-ball sound from the
        // beginning.
        if(!ambientAlleyAudioSource.isPlaying)
        {
            ambientAlleyAudioSource.clip = ambientAlleyLoop;
            ambientAlleyAudioSource.volume = BowlingAlleyAmbientVolume;
            ambientAlleyAudioSource.loop = true;
            ambientAlleyAudioSource.Play();

            Lane lane = GameObject.Find("lane_01").GetComponent<Lane>();
            AudioSource pinBallAudioSource = lane.transform.Find("PinBall").GetComponent<AudioSource>();
            pinBallAudioSource.Play();
        }        
    }

    public void StopBowlingAmbient()
    {
        ambientAlleyAudioSource.Stop();

        Lane lane = GameObject.Find("lane_01").GetComponent<Lane>();
        AudioSource pinBallAudioSource = lane.transform.Find("PinBall").GetComponent<AudioSource>();
        pinBallAudioSource.Stop();
    }

    /// <summary>
    /// Each StartListening here has a matching StopListening in OnDisable, so a disabled manager no
    /// longer receives these events.
    /// </summary>
    void OnEnable()
    {
        EventManager.StartListening(EventManager.EventID.READY_TO_THROW, BowlerOnApproach);
        EventManager.StartListening(EventManager.EventID.COMPLETE_BACKSWING, BowlerStartsBackswing);
        EventManager.StartListening(EventManager.EventID.RESET_BACKSWING, ResetBackswing);
        EventManager.StartListening(EventManager.EventID.BALL_THROWN, BowlerThrowBall);
        EventManager.StartListening(EventManager.EventID.TIME_OUT, TimeOut);
    }

    void OnDisable()
    {
        EventManager.StopListening(EventManager.EventID.READY_TO_THROW, BowlerOnApproach);
        EventManager.StopListening(EventManager.EventID.COMPLETE_BACKSWING, BowlerStartsBackswing);
        EventManager.StopListening(EventManager.EventID.RESET_BACKSWING, ResetBackswing);
        EventManager.StopListening(EventManager.EventID.BALL_THROWN, BowlerThrowBall);
        EventManager.StopListening(EventManager.EventID.TIME_OUT, TimeOut);
    }

    void BowlerOnApproach()
    {
        state = State.WAIT;
        timeAtLastVO = Time.time;
    }

    /// <summary>
    /// Cuts off any clip still playing before going idle.
    /// </summary>
    void TimeOut()
    {
        randomVOAudioSource.Stop();
        state = State.IDLE;
    }

    void BowlerThrowBall()
    {
        randomVOAudioSource.Stop();
        state = State.IDLE;
    }

    void BowlerStartsBackswing()
    {
        state = State.IDLE;
    }

    /// <summary>
    /// Resets the timer but stays IDLE. Clips resume only after the next READY_TO_THROW moves the
    /// state to WAIT.
    /// </summary>
    void ResetBackswing()
    {
        state = State.IDLE;
        timeAtLastVO = Time.time;
    }

    void ResetRandomVOIndexes()
    {
        randomVOIndex.Clear();
        for(int i = 0; i < randomVO.Count; ++i)
        {
            randomVOIndex.Add(i);
        }
    }
}
