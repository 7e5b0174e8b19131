/*
 * Drives the bowling ball's physics, sounds and replay recording. Start caches the rigidbody,
 * spawn pose, lane and audio sources, then Reset puts the ball at spawn. A holder parks the ball
 * with Attach, and Throw releases it with a launch velocity and torque. While the ball rolls,
 * Update rescales friction from the lane's oil each frame, and the trigger and collision handlers
 * pick sounds and raise gutter events. The latest clip PlayClip starts is held until GetReplayData
 * reads and clears it.
 */
using UnityEngine;

public class Ball : ReplayObject
{
    /// <summary>
    /// Friction for a fully oiled lane; Throw starts every roll at this value until Update
    /// recalculates it.
    /// </summary>
    const float minFriction = 0.005f;

    Vector3 resetPosition;
    Vector3 resetScale;

    Rigidbody rigidBody;
    bool isRolling;
    bool isInGutter;

    Lane lane;

    AudioSource[] audioSources;
    AudioClip ballRolling;
    AudioClip ballHitsLane;
    AudioClip ballHitsPin;
    AudioClip ballHitsGutter;
    AudioClip ballHitsBackWall;

    /// <summary>
    /// Last clip started by PlayClip and its loop flag; GetReplayData hands the clip out once and
    /// clears it, so a sound lands in only one replay frame.
    /// </summary>
    AudioClip replayClip;
    bool replayClipLoop;

    protected override void Start()
	{
	base.Start();

        rigidBody = GetComponent<Rigidbody>();
        rigidBody.maxAngularVelocity = 300.0f;

        // Captured before the Reset call below, because Reset, StartReplay and EndReplay all move
        // the ball back to this point.
        resetPosition = transform.position;
        resetScale = transform.localScale; //might as well save this off too

        GameObject laneObj = GameObject.Find("lane_01");
        lane = (Lane)laneObj.GetComponent("Lane");

        audioSources = GetComponents<AudioSource>();
        ballRolling = (AudioClip) Resources.Load("Audio/FX/FGB_BallRollingSlow");
        ballHitsLane = (AudioClip) Resources.Load("Audio/FX/FGB_BallHittingLaneSoft");
        ballHitsPin = (AudioClip) Resources.Load("Audio/FX/FGB_BallHitOnePin");
        ballHitsGutter = (AudioClip) Resources.Load("Audio/FX/FGB_GutterBallDrop");
        ballHitsBackWall = (AudioClip)Resources.Load("Audio/FX/FGB_BallHitsBackWall");

        Reset();
    }

    //Set the friction on the lane to whatever the current oil level is at our current position
    void Update()
    {
        if(isRolling == true)
        {
            float zPos = GetComponent<Rigidbody>().transform.position.z;
            float xPos = GetComponent<Rigidbody>().transform.position.x;
            // Behind z = -7 the oil is taken as 1, so friction stays at the minimum. Past it,
            // friction blends linearly with the oil map: oil 1 gives 0.005, oil 0 gives 0.43, and
            // oil 0.5 gives 0.005 + 0.5 * 0.425 = 0.2175.
            float oil = zPos < -7.0f ? 1.0f : lane.GetOil(xPos, zPos);
            float maxFriction = 0.43f;
            float friction = minFriction + ((1.0f - oil) * (maxFriction - minFriction));
            GetComponent<Collider>().material.dynamicFriction = friction;

            // Beyond z = 11.6 the ball stops counting as rolling, which ends friction updates and
            // makes OnCollisionEnter ignore later contacts.
            if(zPos > 11.6f)
            {
                //difference between rollback and hit
                GetComponent<Collider>().material.dynamicFriction = friction;
                isRolling = false;
                StopBallRollAudio();
            }
        }
    }

    public void Throw(Vector3 throwVelocity, Vector3 torqueVector)
    {
        Detach();

        rigidBody.isKinematic = false;
        rigidBody.useGravity = true;
        rigidBody.velocity = throwVelocity;
        rigidBody.WakeUp();
        rigidBody.angularDrag = 0.0f;

        GetComponent<Collider>().material.dynamicFriction = minFriction;

        rigidBody.AddTorque(torqueVector);
        isRolling = true;

        //Reset the scale in case it's currently expanded from the settings screen
        transform.localScale = resetScale;

        EventManager.TriggerEvent(EventManager.EventID.BALL_THROWN);
    }

    public bool IsRolling()
    {
        return isRolling;
    }

    public void Attach(Transform attachParent, Vector3 rotation)
    {
        if (attachParent == null)
        {
            return;     //No valid attachment was provided - don't attach.
        }

        transform.parent = attachParent;
        transform.localPosition = Vector3.zero;

        // Kinematic with gravity off, so physics cannot pull the ball out of the hand while the
        // parent bone carries it.
        rigidBody.isKinematic = true;
        rigidBody.useGravity = false;

        transform.localEulerAngles = rotation;
        isRolling = false;       //when we're attached, we're definitely not rolling!
    }

    public void Detach()
    {
        transform.parent = null;
        rigidBody.isKinematic = false;
        rigidBody.useGravity = true;
        rigidBody.freezeRotation = false;
    }

    /// <summary>
    /// Returns the ball to spawn at rest and clears both the rolling and gutter flags, so the next
    /// throw can count a new gutter ball.
    /// </summary>
    public void Reset()
    {
        rigidBody.isKinematic = false;
        rigidBody.velocity = Vector3.zero;
        rigidBody.angularVelocity = Vector3.zero;
        rigidBody.isKinematic = false;
        transform.position = new Vector3(resetPosition.x, resetPosition.y, resetPosition.z);
        transform.localScale = resetScale;
        isRolling = false;
        isInGutter = false;
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }

    void OnTriggerEnter(Collider other)
    {                                                    
        // Only the first gutter trigger per throw counts, so touching both gutter colliders does
        // not add a second audit count or event.
        if (isInGutter == false)
        {
            if ((other.gameObject.name == "left_gutter_collider") ||
                (other.gameObject.name == "right_gutter_collider"))
            {
                //Update audit data with gutter ball info
                if (Settings.Instance.IsAttractGame() == false)
                {
                    Audits.totalGutterballs += 1;
                }

                isInGutter = true;
                PlayClip(ballHitsGutter);

                GameObject gameManager = GameObject.Find("GameManager");
                Bowling bowling = (Bowling)gameManager.GetComponent("Bowling");
                EventManager.TriggerEvent(EventManager.EventID.GUTTER_THROWN, bowling.CurrentPlayerIdx);
            }
        }

        // Checked outside the gutter guard, so a gutter ball still sounds against the back wall.
        if (other.gameObject.name == "pin_box_bottom")
        {
            PlayClip(ballHitsBackWall);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Sounds play only while rolling, short of z = 11.5 and with the ball at least 0.10 up.
        if(isRolling == true)
        {
            if (transform.position.z < 11.5)
            {
                if(transform.position.y >= 0.10f)
                {
                    //watch out for rollbacks
                    if ((collision.collider.name == "lane_floor"))
                    {
                        PlayClip(ballHitsLane);
                        PlayClip(ballRolling, true);
                    }
                    else if ((collision.collider.name == "Sphere1") ||
                       (collision.collider.name == "Sphere2") ||
                       (collision.collider.name == "PinMiddle0"))
                    {
                        StopBallRollAudio();
                        PlayClip(ballHitsPin);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the first idle source; if every source is busy the clip is dropped and replayClip keeps
    /// its old value.
    /// </summary>
    private void PlayClip(AudioClip clipToPlay, bool looping=false)
    {
        //iterate over our audio sources - play the sound on the first one that's not already playing
        for (int i = 0; i < audioSources.Length; ++i)
        {
            if(audioSources[i].isPlaying == false)
            {
                audioSources[i].loop = looping;
                audioSources[i].clip = clipToPlay;
                audioSources[i].Play();
                replayClip = clipToPlay;
                replayClipLoop = looping;
                break;
            }
        }
    }

    private void StopBallRollAudio()
    {
        for (int i = 0; i < audioSources.Length; ++i)
        {
            if(audioSources[i].clip == ballRolling)
            {
                if(audioSources[i].isPlaying)
                {
                    audioSources[i].Stop();
                }
            }
        }
    }

    /// <summary>
    /// With the collider disabled, no triggers or collisions fire during replay, so gutter audits,
    /// events and hit sounds are not repeated. Gravity is also off, so only the recorded positions
    /// move the ball.
    /// </summary>
    public override void StartReplay()
    {
        GetComponent<Collider>().enabled = false;

        rigidBody.isKinematic = false;
        rigidBody.velocity = Vector3.zero;
        rigidBody.angularVelocity = Vector3.zero;
        rigidBody.isKinematic = false;
        rigidBody.useGravity = false;
        transform.position = new Vector3(resetPosition.x, resetPosition.y, resetPosition.z);
        transform.localScale = resetScale;

        replayClip = null;
    }

    public override void EndReplay()
    {
        GetComponent<Collider>().enabled = true;

        replayClip = null;
        // Reset puts the ball back at spawn at rest, and stopping every source ensures no replayed
        // loop keeps sounding.
        Reset();

        foreach (AudioSource audioSource in audioSources)
        {
            audioSource.Stop();
        }
    }

    public override void SetReplayData(ReplayData data)
    {
        base.SetReplayData(data);

        //Play the audio clip
        if(data.AudioClipToPlay != null)
        {
            foreach (AudioSource audioSource in audioSources)
            {
                if (audioSource.isPlaying && audioSource.clip == ballRolling)
                {
                    audioSource.Stop();
                    break;
                }
            }

            PlayClip(data.AudioClipToPlay, data.AudioClipLoop);
        }
    }

    public override ReplayData GetReplayData()
    {
        // Clearing after capture means a frame with no new sound records null, and SetReplayData
        // plays nothing for it.
        ReplayData replayData = new ReplayData(this.transform.position, this.transform.rotation, replayClip, replayClipLoop);
        replayClip = null;
        return replayData;
    }

    protected override void SetId()
    {
        identifier = "BALL";
    }
}
