/*
 * Plays a timed celebration sequence driven by a state machine in Update. Activate resets the
 * poses, plays the bottle sound and starts a 0.6 second pause, and then the bottle animation runs.
 * A splash plays once the bottle is 40% through, and when the splash ends the text animation,
 * crowd cheer and announcer call start together. After the text finishes the screen waits 3.7
 * seconds and raises isDone, which a caller polls through IsDone before calling DeActivate.
 */
using UnityEngine;

public class BeerFrameScreen : MonoBehaviour
{
	private const float initialPauseInSeconds = 0.6f;
	private const float finalPauseInSeconds = 3.7f;

	/// <summary>
	/// Each Update advances at most one step of the sequence; IDLE does nothing until Activate
	/// moves it to INITIAL_WAIT.
	/// </summary>
	private State state;
	/// <summary>
	/// Absolute Time.time deadline, shared by the INITIAL_WAIT and WAIT steps.
	/// </summary>
	private float timer;
	private Animation beer;
	private Animation text;
	private Animator splash;
	/// <summary>
	/// True whenever no sequence is running, including right after Start, so a poll before any
	/// Activate reports done.
	/// </summary>
	private bool isDone;
	private AudioClip bottleSound;		// SFX for bottle
	private AudioClip crowdSound;		// SFX for crowd cheer

	private enum State
	{
		IDLE = 0,
		INITIAL_WAIT,
		BOTTLE_SLAMMING_ANIM,
		SPLASH_ANIM,
		TEXT_ENTER_ANIM,
		WAIT

	}

	void Start() 
	{
		state = State.IDLE;
		timer = 0.0f;
		isDone = true;

		beer = transform.Find( "Beer" ).GetComponent<Animation>();
		text = transform.Find( "Text" ).GetComponent<Animation>();
		splash = transform.Find("Splash").GetComponent<Animator>();
		// Playing at speed 0 parks the splash on its first frame while hidden, so it shows no
		// stale pose when it is enabled later.
		splash.speed = 0;
		splash.Play("Splash1");
		splash.gameObject.SetActive(false);

		bottleSound = Resources.Load("Audio/FX/FGB_BottleTwirlSlamShort") as AudioClip;
		crowdSound = Resources.Load("Audio/FX/FGB_CrowdCheer1") as AudioClip;
		gameObject.SetActive(false);
	}
	
	
	void Update() 
	{
		switch (state) 
		{
			case State.IDLE:
				break;

			case State.INITIAL_WAIT:
				if (Time.time >= timer) 
				{
					beer.Play("BeerAnim");
					state = State.BOTTLE_SLAMMING_ANIM;
				}
				break;
			case State.BOTTLE_SLAMMING_ANIM:
				// The splash starts while the bottle clip is still running, at 40% of its
				// normalized length.
				if (beer["BeerAnim"].normalizedTime >= 0.4f) 
				{
					splash.gameObject.SetActive (true);
					splash.speed = 2.0f;
					splash.Play ("Splash1", 0, 0);

					state = State.SPLASH_ANIM;
				}
				break;
			case State.SPLASH_ANIM:
				// normalizedTime reaches 1.0 at the end of one pass of the splash state; at speed
				// 2 this takes half its authored length.
				if (splash.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f) {
					splash.Stop();
					splash.gameObject.SetActive (false);

					text.Play ("BeerText");
					AudioSource audioSource = GetComponent<AudioSource>();
					if (audioSource != null) 
					{
						audioSource.clip = crowdSound;
						audioSource.Play();
					}

					Announcer announcer = GameObject.Find("Announcer").GetComponent<Announcer>();
					announcer.BeerFrame();
					state = State.TEXT_ENTER_ANIM;
				}
				break;
			case State.TEXT_ENTER_ANIM:
				if (!text.IsPlaying("BeerText")) 
				{
					timer = Time.time + finalPauseInSeconds;
					state = State.WAIT;
				}
				break;
			case State.WAIT:
				if (Time.time >= timer) 
				{
					isDone = true;
					state = State.IDLE;
				}
				break;

			default:
				break;
		}
	}

	public void Activate(string charName)
	{
		gameObject.SetActive(true);

		// Setup our animations
		beer.GetClip("BeerAnim").SampleAnimation(beer.gameObject, 0);
		text.GetClip("BeerText").SampleAnimation(text.gameObject, 0);

		timer = Time.time + initialPauseInSeconds;

		// Need to play sounds
		AudioSource audioSource = gameObject.GetComponent<AudioSource>();
		if (audioSource != null) 
		{
			audioSource.clip = bottleSound;
			audioSource.Play();
		}


		isDone = false;
		state = State.INITIAL_WAIT;
	}

	public void DeActivate()
	{
		// Clears pending input on the shared controller so a press made during this screen is not
		// read by the next one.
		VirtualIOController controller = GameObject.Find("InputManager").GetComponent<InputManager>().GetController();
		controller.Clear();
		
		gameObject.SetActive(false);
	}

	public bool IsDone()
	{
		return isDone;
	}
}
