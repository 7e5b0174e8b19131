/*
 * Runs the attract loop. Start builds an ordered playlist of AttractMode entries, each naming an
 * FSM state with its resource, duration and overlay flags, then configures the state machine with
 * a start state. States call ModeComplete to move to the next entry; it wraps to the first,
 * toggles the start and money overlays and switches state. Update ticks the machine, loads the
 * Menus scene on START_BUTTON, and keeps Adjustables.adultGameOn in step with the configured adult
 * hours. A MONEY_ADDED event also loads Menus.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AttractManager : MonoBehaviour
{

	private const  bool      MoneyMessageOn      = true;
	private const  bool      MoneyMessageOff     = false;
	private const  bool      StartMessageOn      = true;
	private const  bool      StartMessageOff     = false;

	
	//Define States
	FSMState<AttractManager> stateStart;
	FSMState<AttractManager> stateVideoClip;
	FSMState<AttractManager> stateStaticScreen;
	FSMState<AttractManager> stateHighScores;
	FSMState<AttractManager> stateClub300;
	FSMState<AttractManager> stateTournamentResults;
	FSMState<AttractManager> stateBowlingGame;
	FSMState<AttractManager> stateCostToPlay;
	FSMState<AttractManager> stateTicketScreen;
	FSMState<AttractManager> statePrintoutScreen;

	//Container to hold all States for FSM
	FiniteStateMachine<AttractManager> FSM;
	List<AttractMode>  modes;
	int					currentMode;
	Image               overlayLeft;
	Image               overlayRight;
	Text				moneyInText;
	/// <summary>
	/// Shown with the start message when the card dispenser is enabled and empty.
	/// </summary>
	GameObject          cardsEmpty;


	VirtualIOController virtualController;

	void Start()
	{
		GameObject attractCanvas = GameObject.Find("AttractModeCanvas");
		overlayLeft = attractCanvas.transform.Find("OverlayMessageLeft").GetComponent<Image>();
		overlayRight = attractCanvas.transform.Find("OverlayMessageRight").GetComponent<Image>();
		moneyInText = attractCanvas.transform.Find("MoneyInText").GetComponent<Text>();
		moneyInText.gameObject.SetActive( false );

		cardsEmpty = attractCanvas.transform.Find( "CardsEmptyWarning" ).gameObject;
		cardsEmpty.SetActive( false );

		// Order of precedence for the right overlay: free play or home mode, then swipe card, then
		// money-in with the credit amount, else insert money.
		if( HardwareSettings.IsHomeMode() || Adjustables.freePlayOn == 1)
		{
			Sprite freePlay = Resources.Load( "Attract/FreePlay", typeof( Sprite ) ) as Sprite;
			overlayRight.sprite = freePlay;
		}
		else if (Adjustables.swipeCardOn == 1) 
		{
			Sprite slideCard = Resources.Load( "Attract/SlideCard", typeof( Sprite ) ) as Sprite;
			overlayRight.sprite = slideCard;
		}
		else
		{
			uint creditsAvailable = VeltaVoIO.CashAvailable (0);
			if( creditsAvailable > 0)
			{
				// Credit is in cents, so 250 shows as $2.50.
				decimal amount = ((decimal) VeltaVoIO.CashAvailable (0)) / 100;
				string textToShow =  amount.ToString("C2", new System.Globalization.CultureInfo("en-US"));

				moneyInText.gameObject.SetActive(true);
				moneyInText.text = textToShow;

				Sprite moneyIn = Resources.Load( "Attract/MoneyIn", typeof( Sprite ) ) as Sprite;
				overlayRight.sprite = moneyIn;
			}
			else
			{
				Sprite insertMoney = Resources.Load( "Attract/InsertMoney", typeof( Sprite ) ) as Sprite;
				overlayRight.sprite = insertMoney;
			}
		}


		GameObject input = GameObject.Find( "InputManager" );
		InputManager unityInput = (InputManager) input.GetComponent("InputManager");
		virtualController = unityInput.GetController();
		virtualController.Clear();


		//Instantiate all states
		stateStart = new AttractStateStart();
		stateVideoClip = new AttractStateMovie();
		stateStaticScreen = new AttractStateStaticScreen();
		stateHighScores = new AttractStateHighScores();
		stateClub300 = new AttractStateClub300();
		stateTournamentResults = new AttractStateTournamentResults();
		stateBowlingGame = new AttractStateBowl();
		stateCostToPlay = new AttractStateCostToPlay();
		stateTicketScreen = new AttractStateTickets();
		statePrintoutScreen = new AttractStatePrintout();

		// Base playlist in play order; the inserts below shift these indexes, so the order of the
		// inserts matters.
		modes = new List<AttractMode>
        { 
            new AttractMode(stateStaticScreen, "Backgrounds/AttractScreenChooseEight", StartMessageOn, MoneyMessageOn, 7),
            new AttractMode(statePrintoutScreen, string.Empty, StartMessageOn, MoneyMessageOn),
            new AttractMode(stateHighScores, string.Empty, StartMessageOn, MoneyMessageOff),
            new AttractMode(stateClub300, string.Empty, StartMessageOn, MoneyMessageOff),
            new AttractMode(stateTournamentResults, "4", StartMessageOn,  MoneyMessageOn),
            new AttractMode(stateBowlingGame),
            new AttractMode(statePrintoutScreen, string.Empty, StartMessageOn, MoneyMessageOn),
            new AttractMode(stateVideoClip, "VeltaVoMovie"),
            new AttractMode(stateStaticScreen, "Backgrounds/AttractScreenBowlersEqual", StartMessageOn, MoneyMessageOn, 7),
            new AttractMode(stateStaticScreen, "Backgrounds/AttractScreenLegal", StartMessageOn, MoneyMessageOn, 5),
            new AttractMode(stateTournamentResults, "8", StartMessageOn, MoneyMessageOn),
            new AttractMode(stateStaticScreen, "Backgrounds/FamilyGuyTitleScreen", StartMessageOn, MoneyMessageOn, 7),
        };

		// Placed at index 2, ahead of the high scores entry.
		if(Settings.Instance.FamilyMode == false)
		{
			AttractMode modeToInsert = new AttractMode(stateVideoClip, "", StartMessageOff);
			modes.Insert(2, modeToInsert);
		}

		// Index 6 depends on the earlier insert: with FamilyMode false the real-physics screen
		// lands just before the bowling game, otherwise just after it, before the second printout.
		if (Adjustables.proMode == 1) 
		{
			AttractMode modeToInsert = new AttractMode(stateStaticScreen, "Backgrounds/AttractScreenRealPhysics", StartMessageOn, MoneyMessageOn, 7);
			modes.Insert( 6, modeToInsert);
		}

		if ((!HardwareSettings.IsHomeMode()) 
			&& (Adjustables.swipeCardOn == 0) 
			&& (Adjustables.freePlayOn == 0) 
			&& (Adjustables.startFrame == 1)) 
		{
			// Appended at the end, only for coin play with startFrame set to 1.
			AttractMode modeToInsert = new AttractMode(stateCostToPlay, "", StartMessageOn, MoneyMessageOn, 7);
			modes.Insert(modes.Count, modeToInsert);
		}

		if (Adjustables.redPinGame == 1) 
		{
			AttractMode modeToInsert = new AttractMode(stateStaticScreen, "Backgrounds/AttractScreenRedPin", StartMessageOn, MoneyMessageOn, 6);
			modes.Insert(modes.Count, modeToInsert);
		}

		// Inserted last at index 1, so the tickets screen always follows the first entry and every
		// later entry shifts by one.
		if (Adjustables.dispenseTickets == 1) 
		{
			AttractMode modeToInsert = new AttractMode(stateTicketScreen, "", StartMessageOff, MoneyMessageOn, 7);
			modes.Insert(1, modeToInsert);
		}


		// Starts at -1 so that the first ModeComplete call selects entry 0.
		currentMode     = -1;
        FSM = new FiniteStateMachine<AttractManager>();
        FSM.Configure(this, stateStart);


	}

	// Update is called once per frame
	void Update () 
	{
        FSM.Update();

		// Checked after the FSM tick, so the current state still runs this frame before the scene
		// loads.
		if (virtualController.IsActionSet( VirtualIOController.GameActions.START_BUTTON ))
		{
			LoadScene("Menus");
		}

		if (Adjustables.adultModeTimes == 1 && Settings.Instance.FamilyMode == false)
		{
			// Hours come from dividing the stored times by 100, so 2230 is hour 22. If end is
			// after start the window lies within one day; if it is before start the window wraps
			// midnight, so start 2200 and end 600 turn adult mode on for hours 22, 23 and 0 to 5.
			// Equal hours turn it off.
			int startTime					= Adjustables.adultModeStartTime / 100;
			int endTime						= Adjustables.adultModeEndTime / 100;
			DateTime now					= DateTime.Now;
			int currentHour					= now.Hour;
			int adultGameOn					= Adjustables.adultGameOn;

			if( endTime > startTime )
			{
				if( currentHour >= startTime && currentHour < endTime )
				{
					adultGameOn = 1;
				}
				else
				{
					adultGameOn = 0;
				}
			}
			else if( endTime < startTime )
			{
				if( currentHour >= startTime || currentHour < endTime )
				{
					adultGameOn = 1;
				}
				else
				{
					adultGameOn = 0;
				}

			}
			else
				adultGameOn = 0;

			// Saves only when the value changes, not on every frame.
			if( adultGameOn != Adjustables.adultGameOn )
			{
				Adjustables.adultGameOn = adultGameOn;
				Adjustables.Save();
			}
		}
	}

	public AttractMode GetCurrentMode()
	{
		return modes[currentMode];
	}

	/// <summary>
	/// Advances and wraps the playlist, then sets the overlays before changing state, so they are
	/// in place when the new state enters.
	/// </summary>
	public void ModeComplete()
	{
		currentMode++;
		if (currentMode >= modes.Count)
		{
			currentMode = 0;
		}


		if (modes[currentMode].DisplayStartMessage) 
		{
			overlayLeft.gameObject.SetActive(true);
			CardSpitterManager cardManager = GameObject.Find( "AppManager" ).GetComponent<CardSpitterManager>();
			if( cardManager.IsEnabled() && cardManager.IsEmpty())
			{
				cardsEmpty.SetActive( true );
			}
		}
		else
		{
			overlayLeft.gameObject.SetActive(false);
			cardsEmpty.SetActive(false);
		}

		if (modes[currentMode].DisplayMoneyMessage) 
		{
			overlayRight.gameObject.SetActive(true);

			// The money amount shows only for coin play with credit present; its text was set in
			// Start and is not refreshed here.
			if( (!HardwareSettings.IsHomeMode()) 
				&& (Adjustables.swipeCardOn == 0) 
				&& (VeltaVoIO.CashAvailable (0) > 0) 
				&& (Adjustables.freePlayOn == 0) )
			{
				moneyInText.gameObject.SetActive(true);
			}
		}
		else
		{
			overlayRight.gameObject.SetActive(false);
			moneyInText.gameObject.SetActive(false);
		}

		SetState(modes[currentMode].State);
	}

	void OnEnable ()
	{
		EventManager.StartListening( EventManager.EventID.MONEY_ADDED, MoneyAdded );
	}
	
	void OnDisable ()
	{
		EventManager.StopListening( EventManager.EventID.MONEY_ADDED, MoneyAdded );
	}

	void MoneyAdded()
	{
		LoadScene("Menus");
	}


	public int GetCurrentModeIndex()
	{
		return currentMode;
	}

	/// <summary>
	/// Sets the index that the next ModeComplete advances from.
	/// </summary>
	public void ReturnFromAttractBowl( int newIndex )
	{
		currentMode = newIndex;
	}

	public void SetState(FSMState<AttractManager> newState)
	{
		FSM.ChangeState(newState);
	}

	public void LoadScene( string sceneToLoad )
	{

		// A movie state is recognized by its name and aborted before the scene changes.
		if (modes[currentMode].State.GetStateName() == "AttractStateMovie") 
		{
			modes[currentMode].State.Abort();
		}
		SceneManager.LoadScene(sceneToLoad);
	}
}

/// <summary>
/// Read-only playlist entry; how ResourceFileName is used depends on the state, such as a sprite
/// path for static screens. TimeInSeconds defaults to 0 when not given.
/// </summary>
public class AttractMode
{
	FSMState<AttractManager>			state;
	string								resourceFileName;
	bool								displayMoneyMessage;
	bool								displayStartMessage;
	int									timeInSeconds;

	public AttractMode( FSMState<AttractManager> stateToUse, string resourceFile = null, bool startMessage = false, bool moneyMessage = false, int time = 0 )
	{
		state				= stateToUse;
		resourceFileName    = resourceFile;
		displayMoneyMessage = moneyMessage;
		displayStartMessage = startMessage;
		timeInSeconds       = time;

	}

	public FSMState<AttractManager> State
	{
		get
		{
			return state;
		}
	}

	public string ResourceFileName
	{
		get
		{
			return resourceFileName;
		}
	}

	public int TimeInSeconds
	{
		get
		{
			return timeInSeconds;
		}
	}

	public bool DisplayMoneyMessage
	{
		get
		{
			return displayMoneyMessage;
		}
	}

	public bool DisplayStartMessage
	{
		get
		{
			return displayStartMessage;
		}
	}
}
