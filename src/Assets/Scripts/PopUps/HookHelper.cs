/*
 * Plays a hook demonstration that alternates every 1.2 seconds between a left and a right phase.
 * Each frame it nudges the hook indicator toward the current side and swaps the button sprites so
 * that side looks pressed. Activate starts the cycle, and DeActivate resets the indicator and
 * stops it.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================================
public class HookHelper : Helper
{
	enum State
	{
		IDLE,
		HOOK_LEFT,
		HOOK_RIGHT,
	}

	/// <summary>
	/// Seconds spent in each phase before switching sides.
	/// </summary>
	const float hookSetTime = 1.2f;

	State state;
	Image leftButton;
	Image rightButton;
	Sprite buttonUp;
	Sprite buttonDown;
	float timer;
	int savedHookValue;

	HookSelectorIcon hookSelector;

	protected override void Awake()
	{
		base.Awake();
		state = State.IDLE;
		leftButton = transform.Find("LeftButton").GetComponent<Image>();
		rightButton = transform.Find("RightButton").GetComponent<Image>();
		buttonUp = (Sprite)Resources.Load( "Helpers/Button", typeof(Sprite) );
		buttonDown = (Sprite)Resources.Load( "Helpers/ButtonPress", typeof(Sprite) );
		hookSelector = transform.Find("HookIndicator").GetComponent<HookSelectorIcon>();
	}

	protected override void Update ()
	{
		base.Update();
		// IDLE does nothing, so the indicator moves only between Activate and DeActivate.
		switch (state)
		{
			case State.IDLE:
			{

			} break;

			case State.HOOK_LEFT:
			{
				// Runs every frame of the phase, so the indicator keeps moving while the timer
				// counts down.
				hookSelector.AddHookLeft();

				if( Time.time > timer )
				{
					leftButton.sprite = buttonUp;
					rightButton.sprite = buttonDown;

					timer = Time.time + hookSetTime;
					state = State.HOOK_RIGHT;
				}
			} break;
		
			case State.HOOK_RIGHT:
			{
				hookSelector.AddHookRight();

				if( Time.time > timer )
				{
					leftButton.sprite = buttonDown;
					rightButton.sprite = buttonUp;

					timer = Time.time + hookSetTime;
					state = State.HOOK_LEFT;
				}
			} break;
		}
	}

	public override void Activate ()
	{
		base.Activate ();
		leftButton.sprite = buttonDown;
		rightButton.sprite = buttonUp;
		// Always starts on the left phase, with the left button shown pressed.
		timer = Time.time + hookSetTime;
		state = State.HOOK_LEFT;
	}
	
	public override void DeActivate ()
	{
		base.DeActivate ();
		hookSelector.Reset();
		state = State.IDLE;
	}

	//----------------------------------------------------------------------------------------
	protected override string GetAnnouncerVOString()
	{
		return "Audio/Announcer/FGB_Anncr_SetYourHook";
	}
}
