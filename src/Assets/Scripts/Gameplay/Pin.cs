/*
 * Drives one bowling pin. Start picks physics materials by Adjustables.proMode and records the
 * rigidbody's setup pose. Setup and RemoveFromPlay put the pin back on its spot or park it out of
 * sight, and IsDown judges whether it fell. Collision sounds and the easy-mode torque pushes only
 * run while readyForCollision is set: the READY_TO_THROW event turns it on, and Setup, IsDown on a
 * standing pin, or the pin_box_bottom trigger turn it off. Sounds go through a pool of
 * AudioSources on the same object, and the last clip started is handed once to GetReplayData,
 * while StartReplay and EndReplay switch colliders, gravity and audio around replay.
 */
using UnityEngine;

public class Pin : ReplayObject
{
	/** The regular pin material. */
	public Texture regularTexture;
	/** The material when the pin is to be colored red. */
	public Texture redPinTexture;
    public PhysicMaterial standardPinPhysicMat;
    public PhysicMaterial standardPinCorePhysicMat;
    public PhysicMaterial standardPinBasePhysicMat;
    public PhysicMaterial easyPinPhysicMat;

    /** Where the pin is set up at the start. */
    private Vector3 setupPosition;
	private Quaternion setupRotation;

    /// <summary>
    /// False after RemoveFromPlay and true after Setup; EndReplay reads it to hide a removed pin
    /// again.
    /// </summary>
    private bool inPlay;

    //Normal Collision
    private Collider sphereColliderTop;
    private Collider sphereColliderTop2;
    private Collider sphereColliderTop3;
	private Collider cylinderColliderNeck;
    private Collider sphereCollider1;
    private Collider sphereCollider2;
    private Collider midCollider;
    private Collider baseCollider;

    //Sounds/FX
    private AudioClip pinHitsPin;
	private AudioClip pinHitsGround;
	private AudioClip pinHitsBackWall;
	private AudioSource[] audioSources;

	/// <summary>
	/// Gates OnCollisionEnter and OnTriggerEnter, so sounds and torques only happen after
	/// READY_TO_THROW has fired.
	/// </summary>
	private bool readyForCollision;

    /// <summary>
    /// Last clip started by PlayClip; GetReplayData takes it and clears it, so each clip lands in
    /// one snapshot only.
    /// </summary>
    private AudioClip replayClip;
    private bool replayClipLoop;

    protected override void Start( )
    {
        base.Start( );

		sphereColliderTop = transform.Find("SphereTop").GetComponent<Collider>();
		sphereColliderTop2 = transform.Find("SphereTop2").GetComponent<Collider>();
		sphereColliderTop3 = transform.Find("SphereTop3").GetComponent<Collider>();
		sphereCollider1 = transform.Find("Sphere1").GetComponent<Collider>();
		sphereCollider2 = transform.Find("Sphere2").GetComponent<Collider>();
		midCollider = transform.Find("PinMiddle0").GetComponent<Collider>();
		baseCollider = transform.Find("pin_base").GetComponent<Collider>();
		cylinderColliderNeck = transform.Find("Cylinder").GetComponent<Collider>();

        // Pro mode gives the tops and neck, the cores and the base separate materials and leaves
        // the middle with none; any other value puts the easy material on all eight colliders.
        if ( Adjustables.proMode == 1 )
        {
            sphereColliderTop.material = standardPinPhysicMat;
            sphereColliderTop2.material = standardPinPhysicMat;
            sphereColliderTop3.material = standardPinPhysicMat;
            cylinderColliderNeck.material = standardPinPhysicMat;
            sphereCollider1.material = standardPinCorePhysicMat;
            sphereCollider2.material = standardPinCorePhysicMat;
            midCollider.material = null;
            baseCollider.material = standardPinBasePhysicMat;
        }
        else
        {
            sphereColliderTop.material = easyPinPhysicMat;
            sphereColliderTop2.material = easyPinPhysicMat;
            sphereColliderTop3.material = easyPinPhysicMat;
            cylinderColliderNeck.material = easyPinPhysicMat;
            sphereCollider1.material = easyPinPhysicMat;
            sphereCollider2.material = easyPinPhysicMat;
            midCollider.material = easyPinPhysicMat;
            baseCollider.material = easyPinPhysicMat;
        }

        // Easy mode sets the centre of mass 0.025 units along the rigidbody's local y axis.
        if ( Adjustables.proMode == 0 )
        {
            Vector3 newCenterMass = new Vector3( 0f, 0.025f, 0f );
            GetComponent<Rigidbody>().centerOfMass = newCenterMass;
        }

		setupPosition = GetComponent<Rigidbody>().position;
		setupRotation = GetComponent<Rigidbody>().rotation;

		// Every AudioSource on the pin forms the pool that PlayClip picks idle sources from.
		audioSources = GetComponents<AudioSource>();

		pinHitsPin = (AudioClip)Resources.Load("Audio/FX/FGB_PinHitsPin");
		pinHitsGround = (AudioClip)Resources.Load("Audio/FX/FGB_PinHitsGround");
		pinHitsBackWall = (AudioClip)Resources.Load("Audio/FX/FGB_PinHitsBackWall");

		readyForCollision = false;

        inPlay = true;
	}

	/// <summary>
	/// Subscribing in OnEnable and unsubscribing in OnDisable keeps a disabled pin from receiving
	/// READY_TO_THROW.
	/// </summary>
	private void OnEnable( )
	{
		EventManager.StartListening( EventManager.EventID.READY_TO_THROW, ReadyToThrow );
	}

	private void OnDisable( )
	{
		EventManager.StopListening( EventManager.EventID.READY_TO_THROW, ReadyToThrow );
	}

	/// <summary>
	/// Puts the pin back on its recorded spot, at rest, with gravity on and visible, and sets the
	/// texture for a red or normal pin; clearing readyForCollision keeps it silent until the next
	/// READY_TO_THROW.
	/// </summary>
	public void Setup( bool redPin = false )
	{
		GetComponent<Rigidbody>().position = setupPosition;
		GetComponent<Rigidbody>().rotation = setupRotation;

		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		GetComponent<Rigidbody>().useGravity = true;

		GetComponent<Renderer>().enabled = true;

		Material material = GetComponent<Renderer>().material;

		if (material != null)
		{
			if(redPin)
			{
				material.SetTexture("_MainTex", redPinTexture);
			}
			else
			{
				material.SetTexture("_MainTex", regularTexture);
			}
		}

		readyForCollision = false;
        inPlay = true;
	}

	/// <summary>
	/// A pin counts as down when its up axis has a y below 0.9 (tilted more than about 26 degrees)
	/// or its rigidbody is more than 0.2 units from the setup position; for example, an upright pin
	/// slid 0.3 units is down.
	/// </summary>
	public bool IsDown( )
	{
		float downDist = 0.2f;

		// if leaning over isn't standing up
		if (transform.up.y < 0.9f)
		{
			return true;
		}

		Vector3 downVector = GetComponent<Rigidbody>().position - setupPosition;

		if (downVector.magnitude > downDist)
		{
			return true;
		}

		// A pin still standing stops reacting to collisions until the next READY_TO_THROW.
		readyForCollision = false;

		return false;
	}

	private void OnTriggerEnter( Collider other )
	{
		if (!readyForCollision)
		{
			return;
		}

        // Reaching the trigger named pin_box_bottom ends collision handling for this pin.
        if ( other.gameObject.name == "pin_box_bottom" )
        {
            readyForCollision = false;
        }
	}

	private void OnCollisionEnter( Collision collision )
	{
		if (!readyForCollision)
		{
			return;
		}

        //Sound
        if ( transform.position.z < 12.0f && transform.position.y > 0.1f &&
            (collision.collider.name == "Sphere1" || collision.collider.name == "Sphere2" || collision.collider.name == "PinMiddle0") )
        {
            if(collision.gameObject.name.Contains( "Pin" ))
            {
                Pin otherPin = collision.gameObject.GetComponent<Pin>( );

                // Skipping when the other pin already plays its pin-hit clip keeps one impact from
                // sounding twice, once from each pin.
                if (!otherPin.IsPinCollisionSfxPlaying())
                {
                    float force = collision.relativeVelocity.magnitude;

                    if ( force > 1.0f )
                    {
                        // Volume scales with impact speed and caps at 1: a relative speed of 4
                        // gives 0.4, and 15 gives 1.5, which is clamped to 1; speeds of 1 or less
                        // play nothing.
                        float volume = ( force / 10f );

                        if ( volume > 1.0f )
                        {
                            volume = 1.0f;
                        }

                        PlayClip(pinHitsPin, volume);
                    }
                }
            }
        }
        else if ( collision.collider.name == "lane_floor" )
        {
            float force = collision.relativeVelocity.magnitude;

            if (force > 1.0f)
            {
                float volume = (force / 10f);
                
                if (volume > 1.0f)
                {
                    volume = 1.0f;
                }

                PlayClip(pinHitsGround, volume);
            }
        }
        else if ( collision.collider.name == "pin_box_back" || collision.collider.name == "pin_box_left" || collision.collider.name == "pin_box_right" || collision.collider.name == "pin_box_top" )
        {
            // Hits on the box walls and top play at full volume, though PlayClip still drops the
            // clip if it is already playing here.
            PlayClip(pinHitsBackWall, 1.0f);
        }

        //physics
        if ( Adjustables.proMode == 0 )
        {
            Rigidbody rb = GetComponent<Rigidbody>();

            if ( collision.collider.name == "BowlingBall" )
            {
                // A ball hit spins the pin by -10000 about local x and 5000 about local z, with
                // the z sign flipped for the five pins named below.
                float xVal = 10000f;
                float yVal = 5000f;

                if (gameObject.name == "Pin01" || gameObject.name == "Pin02" || gameObject.name == "Pin04" || gameObject.name == "Pin07" || gameObject.name == "Pin08")
                {
                    yVal = -yVal;
                }

                rb.AddRelativeTorque(-xVal, 0f, yVal);
            }

            if (collision.gameObject.name.Contains("Pin"))
            {
                // Only a nearly upright pin (up y above 0.95) gets this push. dir is the impact
                // speed along the first contact normal, so dir 0.5 gives a torque of -5000 about
                // local x, and dir of 0.2 or less gives none.
                if (transform.up.y > 0.95f)
                {
                    float dir = Vector3.Dot(collision.relativeVelocity, collision.contacts[0].normal);

                    if (dir > 0.2f)
                    {
                        float mag = 10000f * dir;

                        rb.AddRelativeTorque(-mag, 0f, 0f);
                    }
                }
            }
        }

    }

	/// <summary>
	/// Reports whether any pooled source is playing the pin-hit clip; OnCollisionEnter asks the
	/// other pin this before playing its own.
	/// </summary>
	public bool IsPinCollisionSfxPlaying( )
	{
		bool soundIsPlaying = false;

		foreach (AudioSource tempSource in audioSources)
		{
			if (tempSource.isPlaying && tempSource.clip == pinHitsPin)
			{
				soundIsPlaying = true;
				break;
			}
		}

		return soundIsPlaying;
	}

	private void PlayClip( AudioClip clipToPlay, float volume = 1.0f )
	{
		// Other clips are skipped while already playing on this pin; the pin-hit clip may overlap
		// itself.
		if (clipToPlay.name != "FGB_PinHitsPin")
		{
			foreach (AudioSource tempSource in audioSources)
			{
				if (tempSource.isPlaying && tempSource.clip == clipToPlay)
				{
					return;
				}
			}
		}

		// Takes the first idle source; when all sources are busy the clip is dropped and is not
		// recorded for replay.
		foreach (AudioSource tempSource in audioSources)
		{
			if (!tempSource.isPlaying)
			{
				tempSource.clip = clipToPlay;
				tempSource.volume = volume;
				tempSource.Play();
                replayClip = clipToPlay;
                replayClipLoop = false;

				break;
			}
		}
	}

	private void ReadyToThrow( )
	{
		readyForCollision = true;
	}

	/// <summary>
	/// Only rotates the rigidbody onto its side, which makes IsDown report it down; position and
	/// velocity are left as they are.
	/// </summary>
	public void ForceKnockDown( )
	{
		GetComponent<Rigidbody>().rotation = Quaternion.Euler( 90f, 0f, 0f );
	}

	/// <summary>
	/// Moves the pin to y -100 at its current x and z, stops it, turns off gravity, hides it and
	/// marks it out of play.
	/// </summary>
	public void RemoveFromPlay( )
	{
		Vector3 newPosition = new Vector3(GetComponent<Rigidbody>().position.x, -100f, GetComponent<Rigidbody>().position.z);
		GetComponent<Rigidbody>().position = newPosition;
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

		GetComponent<Renderer>().enabled = false;

        inPlay = false;
	}

    public bool InPlay
    {
        get
        {
            return inPlay;
        }
    }

    /// <summary>
    /// Disables all eight colliders and gravity and shows the pin at rest on its setup pose, so
    /// recorded poses can be applied without collisions; clearing replayClip drops any clip left
    /// from live play.
    /// </summary>
    public override void StartReplay( )
    {
        sphereColliderTop.enabled = false;
        sphereColliderTop2.enabled = false;
        sphereColliderTop3.enabled = false;
        cylinderColliderNeck.enabled = false;
        sphereCollider1.enabled = false;
        sphereCollider2.enabled = false;
        midCollider.enabled = false;
        baseCollider.enabled = false;

        GetComponent<Rigidbody>().position = setupPosition;
        GetComponent<Rigidbody>().rotation = setupRotation;

        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Renderer>( ).enabled = true;
        replayClip = null;
    }

    /// <summary>
    /// Restores colliders and gravity with the pin at rest. A pin removed before the replay is
    /// removed again, since StartReplay made it visible on its spot, and all pooled audio is
    /// stopped.
    /// </summary>
    public override void EndReplay( )
    {
        sphereColliderTop.enabled = true;
        sphereColliderTop2.enabled = true;
        sphereColliderTop3.enabled = true;
        cylinderColliderNeck.enabled = true;
        sphereCollider1.enabled = true;
        sphereCollider2.enabled = true;
        midCollider.enabled = true;
        baseCollider.enabled = true;

        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        GetComponent<Rigidbody>().useGravity = true;

        if(!inPlay)
        {
            RemoveFromPlay( );
        }

        foreach( AudioSource audiosource in audioSources )
        {
            audiosource.Stop( );
        }
    }

    /// <summary>
    /// Besides the base handling, replays the recorded clip at full volume, since no volume is
    /// stored.
    /// </summary>
    public override void SetReplayData(ReplayData data)
    {
        base.SetReplayData(data);

        if (data.AudioClipToPlay != null)
        {
            PlayClip(data.AudioClipToPlay, 1.0f);
        }
    }

    /// <summary>
    /// Snapshot of the current transform plus the clip started since the last snapshot, with
    /// looping always false here; after this call the next snapshot carries no clip unless another
    /// one starts.
    /// </summary>
    public override ReplayData GetReplayData()
    {
        ReplayData data = new ReplayData(transform.position, transform.rotation, replayClip, replayClipLoop);
        replayClip = null;
        return data;
    }

    protected override void SetId( )
    {
        identifier = "PIN";
    }
}
