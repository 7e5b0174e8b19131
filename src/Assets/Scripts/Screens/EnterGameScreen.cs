/*
 * Plays the next game clip from ClipManager when a game starts. Activate waits half a second, and
 * then the clip plays until it stops on its own or the select button is pressed. Either way isDone
 * becomes true for a caller polling IsDone. DeActivate clears pending controller input and hides
 * the screen.
 */
using UnityEngine;

public class EnterGameScreen : MonoBehaviour 
{
	private State state;
	private float timer;
	private bool isDone;

	private MovieTexture clipToPlay;
	private MoviePlayer moviePlayer;
	private ClipManager clipManager;

	private VirtualIOController controller;

	private enum State
	{
		IDLE = 0,
		PAUSE,
		PLAY_VIDEO,
		DONE
	}
	
	// Use this for initialization
	void Start() 
	{
		state = State.IDLE;
		timer = 0.0f;
		
		isDone = false;

		clipToPlay = null;

		GameObject videoBackground = transform.Find("VideoBackground").gameObject;
		moviePlayer = videoBackground.transform.Find("VideoImage").GetComponent<MoviePlayer>();

		clipManager = GameObject.Find("ClipManager").GetComponent<ClipManager>();

		InputManager inputManager = GameObject.Find("InputManager").GetComponent<InputManager>();
		controller = inputManager.GetController();

		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Tested every frame in every state, so a press while IDLE or DONE also sets isDone.
		if (controller.IsActionSet(VirtualIOController.GameActions.SELECT_BUTTON))
		{
			SelectButtonHit();
		}

		switch (state)
		{
			case State.IDLE:
				break;
			case State.PAUSE:
				if (Time.time >= timer)
				{
					moviePlayer.SetMovie(clipToPlay, true, 580.0f);
					moviePlayer.Play();
					state = State.PLAY_VIDEO;
				}
				break;

			case State.PLAY_VIDEO:
				if (!moviePlayer.IsPlaying())
				{
					// DONE holds the screen still until DeActivate; only another Activate plays a
					// clip again.
					moviePlayer.Stop();
					state  = State.DONE;
					isDone = true;
				}
				break;
			case State.DONE:
				break;
			default:
			break;
		}
	}
	
	public void Activate()
	{
		gameObject.SetActive(true);
		isDone = false;
		timer = Time.time + 0.5f;
		state = State.PAUSE;

		clipToPlay = clipManager.GetNextGameClip();	
	}

	
	public void DeActivate()
	{
		controller.Clear();

		gameObject.SetActive(false);
	}


	public bool IsDone()
	{
		return isDone;
	}

	private void SelectButtonHit()
	{
		moviePlayer.Stop();
		isDone = true;
		state = State.IDLE;
	}
}
