/*
 * Extends the end-of-game screen with a clip from ClipManager. One second after Activate the clip
 * plays, and when it stops the screen waits 1.5 more seconds before clearing the inherited
 * isActive flag. A select press at any point stops playback and ends the screen at once, and
 * nothing advances while isPaused is set.
 */
using UnityEngine;

public class EndOfGameScreenWithClip : EndOfGameScreen 
{
	private State state;
	/// <summary>
	/// Time.time deadline shared by the pre-video and after-video waits.
	/// </summary>
	private float clipTimer;
	private MoviePlayer moviePlayer;
	private MovieTexture clipToPlay;
	private ClipManager clipManager;

	private enum State
	{
		IDLE = 0,
		PRE_VIDEO,
		PLAY_VIDEO,
		AFTER_VIDEO
	}


	// Use this for initialization
	protected override void Start () 
	{
		base.Start();
		state = State.IDLE;
		clipTimer = 0.0f;

		GameObject videoBackground = transform.Find("VideoBackground").gameObject;
		moviePlayer = videoBackground.transform.Find("VideoImage").GetComponent<MoviePlayer>();

		clipManager = GameObject.Find("ClipManager").GetComponent<ClipManager>();
	}

	// Update is called once per frame
	protected override void Update () 
	{
		if (isPaused)
		{
			return;
		}

		// This is checked before the switch, so a press in any state, even IDLE, clears isActive.
		if (controller.IsActionSet(VirtualIOController.GameActions.SELECT_BUTTON))
		{
			moviePlayer.Stop();
			isActive = false;
			state = State.IDLE;
		}
		switch (state)
		{
			case State.IDLE:
				break;
			case State.PRE_VIDEO:
				if (Time.time >= clipTimer)
				{
					moviePlayer.SetMovie(clipToPlay, true, 580.0f);
					moviePlayer.Play();
					state = State.PLAY_VIDEO;
				}
				break;

			case State.PLAY_VIDEO:
				if (!moviePlayer.IsPlaying())
				{
					moviePlayer.Stop();
					clipTimer = Time.time + 1.5f;
					state  = State.AFTER_VIDEO;
				}
				break;
			case State.AFTER_VIDEO:
				if (Time.time > clipTimer)
				{
					state = State.IDLE;
					isActive = false;
				}
				break;
			default:
			break;
		}
	}
	
	public override void Activate(Bowling game, float timeToPlay)
	{
		base.Activate(game, timeToPlay);
		clipToPlay = clipManager.GetNextGameClip();
		clipTimer = Time.time + 1.0f;
		state = State.PRE_VIDEO;
	}
}
