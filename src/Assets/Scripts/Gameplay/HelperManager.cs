/*
 * Decides when the helper overlays appear and disappear during play. Start gathers the five helper
 * components from the UI canvas into a dictionary keyed by HelperType and hides them. Game events
 * then drive the rest: READY_TO_THROW picks a throw, power or hook helper; backswing events arm or
 * cancel a delayed reset-bowler helper; BALL_THROWN hides everything. Update watches controller
 * input for a forward swipe on the approach, and it also fires the delayed reset-bowler helper.
 * Every activation raises a per-player count, which StartThrow reads to limit how often the power
 * and hook helpers are shown.
 */
using System.Collections.Generic;
using UnityEngine;

//========================================================================================
public class HelperManager : MonoBehaviour
{
	/// <summary>
	/// Keys for the helpers dictionary. NUM_HELPERS is never added to it, so it must not be passed
	/// to HelperActive or ActivateHelper.
	/// </summary>
	public enum HelperType
	{
		THROW_HELPER,
		SIDE_HELPER,
		HOOK_HELPER,
		POWER_HELPER,
		RESET_BOWLER_HELPER,

		NUM_HELPERS
	}

	/// <summary>
	/// Seconds after a completed backswing before the reset-bowler helper appears, unless the ball
	/// is thrown or the backswing is reset first.
	/// </summary>
	const float ResetBowlerHelperDelay = 0.5f;

	VirtualIOController             controller;
	Bowling                         bowlingGame;
	Dictionary<HelperType, Helper>  helpers;
	/// <summary>
	/// Stays false until START_GAME arrives. It gates only the swipe check in Update, not the
	/// reset-bowler timer.
	/// </summary>
	bool                            gameStarted;

	/// <summary>
	/// Time.time at which the pending reset-bowler helper should appear; it has meaning only while
	/// resetBowlerActive is true.
	/// </summary>
	float                           resetBowlerTimer;
	bool                            resetBowlerActive;

	// Use this for initialization
	void Start ()
	{
		// Objects are found by scene name, so renaming InputManager, GameManager, UI Canvas or any
		// helper child makes Start fail with a null reference.
		InputManager inputManager = GameObject.Find( "InputManager" ).GetComponent<InputManager>();
		controller = inputManager.GetController();
		bowlingGame = GameObject.Find( "GameManager" ).GetComponent<Bowling>();
		GameObject uiCanvas = GameObject.Find( "UI Canvas" );
		Helper throwBallHelper = uiCanvas.transform.Find( "HelperThrowBall" ).GetComponent<ThrowBallHelper>();
		Helper sideHelper = uiCanvas.transform.Find( "HelperSideMove" ).GetComponent<BowlerSideMoveHelper>();
		Helper hookHelper = uiCanvas.transform.Find( "HelperHook" ).GetComponent<HookHelper>();
		Helper powerHelper = uiCanvas.transform.Find( "HelperPowerMeter" ).GetComponent<PowerMeterHelper>();
		// The reset-bowler helper is fetched as the base Helper type rather than a subclass.
		Helper resetBowlerHelper = uiCanvas.transform.Find( "HelperResetBowler" ).GetComponent<Helper>();
		helpers = new Dictionary<HelperType, Helper>();
		helpers.Add( HelperType.THROW_HELPER, throwBallHelper );
		helpers.Add( HelperType.SIDE_HELPER, sideHelper );
		helpers.Add( HelperType.HOOK_HELPER, hookHelper );
		helpers.Add( HelperType.POWER_HELPER, powerHelper );
		helpers.Add( HelperType.RESET_BOWLER_HELPER, resetBowlerHelper );

		// Each helper starts reset and hidden, so nothing shows before a game begins.
		foreach ( System.Collections.Generic.KeyValuePair<HelperType, Helper> h in helpers )
		{
			h.Value.Reset();
			h.Value.gameObject.SetActive( false );
		}

		gameStarted = false;
	}

	// Update is called once per frame
	void Update ()
	{
		if ( gameStarted )
		{
			// A swipe counts only while neither the throw nor the power helper is up and the
			// current bowler is on the approach.
			if( false == HelperActive(HelperType.THROW_HELPER)
				&& false == HelperActive(HelperType.POWER_HELPER)
				&& bowlingGame.CurrentPlayer.GetBowler().IsOnApproach() )
			{
				float currentAngle = controller.InputVectorAngle;
				// Forward swipe test: the delta magnitude must be at least 1 and the angle
				// strictly between 45 and 135 degrees. For example, magnitude 1.2 at 90 degrees
				// passes, while exactly 45 degrees fails.
				if( controller.InputDeltaVector.magnitude >= 1.0f &&
					currentAngle > 45.0f &&
					currentAngle < 135.0f )
				{
					// The hook helper is closed first so it does not share the screen with the
					// throw helper.
					if(HelperActive( HelperType.HOOK_HELPER ))
					{
						ShutDownHelper(HelperType.HOOK_HELPER);
					}

					ActivateHelper(HelperType.THROW_HELPER);
				}
			}
		}

		// Fires once, because the flag is cleared right after activation; without that the helper
		// would be re-requested every frame.
		if( resetBowlerActive && Time.time > resetBowlerTimer )
		{
			ActivateHelper(HelperType.RESET_BOWLER_HELPER);
			resetBowlerActive = false;
		}
	}

	//----------------------------------------------------------------------------------------
	void OnEnable()
	{
		// Each subscription is undone with the same method in OnDisable, so a disabled manager
		// receives no events.
		EventManager.StartListening( EventManager.EventID.READY_TO_THROW, StartThrow );
		EventManager.StartListening( EventManager.EventID.START_GAME, StartGame );
		EventManager.StartListening( EventManager.EventID.BALL_THROWN, ThrowTriggered );
		EventManager.StartListening( EventManager.EventID.COMPLETE_BACKSWING, BowlerStartsBackswing );
		EventManager.StartListening( EventManager.EventID.HOOK_SELECTION_CHANGED, BowlerHookChanged );
		EventManager.StartListening( EventManager.EventID.RESET_BACKSWING, ResetBackswing );
	}

	//----------------------------------------------------------------------------------------
	void OnDisable()
	{
		EventManager.StopListening( EventManager.EventID.READY_TO_THROW, StartThrow );
		EventManager.StopListening( EventManager.EventID.START_GAME, StartGame );
		EventManager.StopListening( EventManager.EventID.BALL_THROWN, ThrowTriggered );
		EventManager.StopListening( EventManager.EventID.COMPLETE_BACKSWING, BowlerStartsBackswing );
		EventManager.StopListening( EventManager.EventID.HOOK_SELECTION_CHANGED, BowlerHookChanged );
		EventManager.StopListening( EventManager.EventID.RESET_BACKSWING, ResetBackswing );
	}

	//----------------------------------------------------------------------------------------
	void ActivateHelper( HelperType type )
	{
		// In attract games no helper is shown and no count is recorded.
		if( Settings.Instance.IsAttractGame() )
		{
			return;
		}

		// Activating a helper that is already active does nothing, so the player's count rises
		// once per appearance. StartThrow reads these counts to limit the power and hook helpers.
		if( false == HelperActive(type) )
		{
			Helper helper;
			helpers.TryGetValue( type, out helper );
			helper.Activate();

			bowlingGame.CurrentPlayer.IncreaseHelperCount( type );
		}
	}

	//----------------------------------------------------------------------------------------
	void ShutDownHelper( HelperType helperType )
	{
		// Only hides the helper; the player's count is left unchanged.
		if( HelperActive( helperType ) )
		{
			Helper helper;
			helpers.TryGetValue( helperType, out helper );
			helper.DeActivate();
		}
	}

	//----------------------------------------------------------------------------------------
	void BowlerStartsBackswing()
	{
		if(HelperActive( HelperType.HOOK_HELPER ))
		{
			ShutDownHelper(HelperType.HOOK_HELPER);
		}

		// Arms the delayed reset-bowler helper. For example, a backswing completing at 10.0 s lets
		// Update show it after 10.5 s.
		resetBowlerTimer = Time.time + HelperManager.ResetBowlerHelperDelay;
		resetBowlerActive = true;
	}

	//----------------------------------------------------------------------------------------
	void ResetBackswing()
	{
		// Disarms a pending timer and also hides a reset-bowler helper that is already showing.
		resetBowlerActive = false;
		if( HelperActive(HelperType.RESET_BOWLER_HELPER) )
		{
			ShutDownHelper(HelperType.RESET_BOWLER_HELPER);
		}
	}

	//----------------------------------------------------------------------------------------
	void BowlerHookChanged( int newHookValue )
	{
		// Any hook change by the player dismisses the hook helper.
		if(HelperActive( HelperType.HOOK_HELPER ))
		{
			ShutDownHelper(HelperType.HOOK_HELPER);
		}
	}

	//----------------------------------------------------------------------------------------
	void StartThrow()
	{
		// The throw helper appears on the frame before Adjustables.startFrame, or on frame 0 in
		// tournaments. For example, startFrame 3 gives frame 2.
		int frameToActivateThrowHelp = Adjustables.startFrame - 1;

		if(Settings.Instance.IsTournament)
		{
			frameToActivateThrowHelp = 0;
		}

		if( false == HelperActive(HelperType.THROW_HELPER) && bowlingGame.CurrentFrame == frameToActivateThrowHelp )
		{
			ActivateHelper(HelperType.THROW_HELPER);
		}

		// The power helper needs three things: nothing else showing, a frame after the first, and
		// fewer than two earlier showings to this player.
		if( NumHelpersActive() == 0 && bowlingGame.CurrentFrame > 0 && bowlingGame.CurrentPlayer.GetHelperCount(HelperType.POWER_HELPER) < 2 )
		{
			List<int> throwVelocities = bowlingGame.CurrentPlayer.GetThrowVelocities();
			// At least three recorded velocities are needed, but only the last two are compared.
			if( null != throwVelocities && throwVelocities.Count > 2 )
			{
				float currentVal = throwVelocities[throwVelocities.Count - 1];
				// Stored velocities are divided by 100, then mapped onto the Bowler min/max range.
				// With a range of 5 to 15, a stored 900 gives (9 - 5) / 10 = 0.4.
				float normalizedLastVel = (currentVal/100.0f - Bowler.MinThrowVelZ)
					/ (Bowler.MaxThrowVelZ - Bowler.MinThrowVelZ);

				currentVal = throwVelocities[throwVelocities.Count - 2];
				float normalizedLastLastVel = (currentVal/100.0f - Bowler.MinThrowVelZ)
					/ (Bowler.MaxThrowVelZ - Bowler.MinThrowVelZ);

				// Both of the last two throws must fall below the midpoint of the range to trigger
				// the helper.
				if( normalizedLastVel < 0.5f && normalizedLastLastVel < 0.5f )
				{
					ActivateHelper(HelperType.POWER_HELPER);
				}
			}
		}

		// The hook helper needs nothing showing, which includes a power helper activated just
		// above. The player must also never have adjusted the hook and never have seen this
		// helper.
		if( NumHelpersActive() == 0 && !bowlingGame.CurrentPlayer.HasAdjustedHook() && bowlingGame.CurrentPlayer.GetHelperCount(HelperType.HOOK_HELPER) < 1 )
		{
			ActivateHelper(HelperType.HOOK_HELPER);
		}
	}

	//----------------------------------------------------------------------------------------
	void ThrowTriggered()
	{
		// Releasing the ball hides whatever helper is up and cancels any pending reset-bowler
		// helper.
		if( NumHelpersActive() > 0 )
		{
			DeActivateAll();
		}

		resetBowlerActive = false;
	}

	//----------------------------------------------------------------------------------------
	void StartGame(int numPlayers)
	{
		foreach ( KeyValuePair<HelperType, Helper> h in helpers )
		{
			// A new game clears every helper and turns on the swipe check in Update.
			h.Value.Reset();
			h.Value.gameObject.SetActive( false );
		}

		gameStarted = true;
	}

	//----------------------------------------------------------------------------------------
	void DeActivateAll()
	{
		foreach ( KeyValuePair<HelperType, Helper> h in helpers )
		{
			if( h.Value.IsActive() )
			{
				h.Value.DeActivate();
			}
		}
	}

	//----------------------------------------------------------------------------------------
	int NumHelpersActive()
	{
		// Counts helpers whose IsActive is true; StartThrow treats zero as "nothing showing".
		int numActive = 0;

		foreach ( KeyValuePair<HelperType, Helper> h in helpers )
		{
			if( h.Value.IsActive() )
			{
				++numActive;
			}
		}

		return numActive;
	}

	//----------------------------------------------------------------------------------------
	bool HelperActive( HelperType type )
	{
		bool isActive = false;

		Helper helper;
		// Looks up the helper by type and reports its IsActive state.
		helpers.TryGetValue( type, out helper );

		if( helper.IsActive() )
		{
			isActive = true;
		}

		return isActive;
	}
}
