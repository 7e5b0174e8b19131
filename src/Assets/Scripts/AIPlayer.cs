/*
 * Plays the game unattended by feeding a virtual controller the trackball moves and button presses
 * a player would make. It survives scene loads, and the build index of each loaded scene picks its
 * top-level mode. Each frame Update advances one of several state machines: the attract screen,
 * the menus (game type, then number of players, then money in and bowler selection), or play.
 * During play the Bowling state name picks the screen, and the gameState field carries progress
 * within it. A throw starts only when the READY_TO_THROW event calls StartThrow, which sets the
 * hook and moves gameState to APPROACH. The event is listened for only while the component is
 * enabled, so turning the AI off also stops it from reacting to throws.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class AIPlayer : MonoBehaviour
{
	/// <summary>
	/// World x the ball is steered to on a first throw; StartThrow and UpdateGameState negate it
	/// for left-handed bowlers.
	/// </summary>
	const float ThrowStrikeSeekPosX = 0.42f;

	/// <summary>
	/// Top-level mode, set only by OnSceneLoaded from the loaded scene's build index.
	/// </summary>
	private enum State
	{
		IDLE,
		IN_MENUS,
		IN_GAME,
		IN_ADJUSTABLES,
		IN_ATTRACT
	}

	private enum CurrentMenu
	{
		IDLE,
		NUM_PLAYERS_MENU,
		SELECT_BOWLER_MENU,
		MONEY_IN_MENU,
		GAME_TYPE_MENU
	}

	private enum MenuState
	{
		INIT,
		TRACKBALL_DOWN,
		TRACKBALL_RIGHT,
		WAIT,
		SELECT,
		DONE
	}

	private enum GameState
	{
		IDLE,
		APPROACH,
		POSITION_LEFT,
		POSITION_RIGHT,
		BACKSWING,
		THROW_BALL,
		THROW_BALL_UPDATE,
		END_OF_GAME,
		SCORES,
		PLAY_AGAIN,
		WAIT,
		EXIT
	}

	/// <summary>
	/// waitCounter and timer are shared by every sub-machine. Each one resets them on entry, so a
	/// screen must not rely on values left by the previous one.
	/// </summary>
	State state;
	float trackballMove;
	VirtualIOController controller;
	CurrentMenu menuState;
	MenuState menuSubState;
	int numPlayers;
	int waitCounter;
	int numBowlersSelected;
	GameState gameState;
	Bowling bowlingGame;
	Ball bowlingBall;
	/// <summary>
	/// Absolute Time.time deadline, reused by the attract delay, the backswing pause and the
	/// end-of-game pause.
	/// </summary>
	float timer;
	float ballThrowVelocity;
	float seekPosX;
	bool operatorOn;

	void Start ()
	{
		// Keeps this component alive across scene changes, which is why it reacts to sceneLoaded
		// rather than being rebuilt for each scene.
		DontDestroyOnLoad(this);
	
		state = State.IDLE;
		gameState = GameState.IDLE;
		menuState = CurrentMenu.IDLE;

		GameObject ioManagerObj = GameObject.Find("InputManager");
		InputManager ioManager = (InputManager)ioManagerObj.GetComponent("InputManager");
		controller = ioManager.GetController();

		SceneManager.sceneLoaded += OnSceneLoaded;

		// Adjustables.aiPlayer == 1 always enables it. When it is 0, an "Active" entry in the
		// AIPlayer ini file may still enable it. System.Convert.ToBoolean accepts only "true" or
		// "false" in any case and throws on other text.
		enabled = Adjustables.aiPlayer == 1 ? true : false;
		if(Adjustables.aiPlayer == 0)
		{
			IniManager iniMan = new IniManager();
			if(iniMan.Load("AIPlayer"))
			{
				string active = iniMan.Get("Active");
				enabled = System.Convert.ToBoolean(active); //default to false
			}
		}
	}

	// The attract game turns the AI on; leaving it puts back the operator's setting (Adjustables.aiPlayer or the AIPlayer file)
	public void Activate()
	{
		// Remembers the operator's choice before forcing the AI on, so DeActivate can restore it.
		operatorOn = enabled;
		enabled = true;
	}

	public void DeActivate()
	{
		enabled = operatorOn;
	}
	
	// Update is called once per frame
	void Update()
	{
		// Without a controller none of the state machines can send input, so the frame is skipped.
		if(controller == null)
			return;

		switch(state)
		{
		case State.IDLE:
		break;
		case State.IN_ADJUSTABLES:
		break;
		case State.IN_MENUS:
			UpdateMenuState();
		break;
		case State.IN_GAME:
			UpdateGameState();
		break;
		case State.IN_ATTRACT:
			UpdateAttractState();
		break;
		}
	}

	void Awake()
	{
		// Awake runs before Start, so the mode is IDLE before any scene callback can change it.
		state = State.IDLE;
	}

	private void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
	{
		switch(scene.buildIndex)
		{
		case 0:
			//nothing to do
		break;
		case 1:
			// Waits 5 seconds of game time before UpdateAttractState starts pressing start.
			timer = Time.time + 5.0f;
			state = State.IN_ATTRACT;
		break;
		case 2:
			state = State.IN_MENUS;
			// Menus are always entered at the game type screen; the other menus are reached only
			// through the transitions in UpdateMenuState.
			menuState = CurrentMenu.GAME_TYPE_MENU;
			menuSubState = MenuState.INIT;
		break;
		case 3:
			state = State.IN_GAME;
			gameState = GameState.IDLE;

			// The game scene brings its own GameManager, InputManager and BowlingBall objects, so
			// the references are looked up again on every load of this scene.
			GameObject gameObj = GameObject.Find("GameManager");
			bowlingGame = (Bowling)gameObj.GetComponent("Bowling");

			GameObject ioManagerObj = GameObject.Find("InputManager");
			InputManager ioManager = (InputManager)ioManagerObj.GetComponent("InputManager");
			controller = ioManager.GetController();

			GameObject ballObj = GameObject.Find("BowlingBall");
			bowlingBall = (Ball)ballObj.GetComponent("Ball");
		break;
		case 4:
			state = State.IN_ADJUSTABLES;
		break;
		default:
		break;
		}

	}

	void UpdateMenuState()
	{
		switch(menuState)
		{
		case CurrentMenu.IDLE:
		break;
		
		//select the number of players
		case CurrentMenu.NUM_PLAYERS_MENU:
		switch(menuSubState)
		{
		case MenuState.INIT:
			int from = 1;
			int to = 4;
			// Random.Range with int arguments excludes the upper bound, so to + 1 gives 1 to 4
			// players.
			numPlayers = Random.Range(from, to + 1);
			Vector3 delta = new Vector3(0, -0.4f, 0);
			controller.InputDeltaVector = delta;
			trackballMove = 0;
			menuSubState = MenuState.TRACKBALL_DOWN;
		break;
		case MenuState.TRACKBALL_DOWN:
			controller.InputDeltaVector = new Vector3(0, -0.4f, 0);
			trackballMove += controller.InputDeltaVector.y;

			// The trackball is pushed down 0.4 per frame until the total reaches 12.5 per player
			// beyond the first. For example, 3 players need -25, which takes 63 frames (63 × -0.4
			// = -25.2). With 1 player the threshold is 0, so the first frame selects at once.
			if(trackballMove <= -((numPlayers - 1) * 12.5f))
			{
				controller.InputDeltaVector = Vector3.zero;
				menuSubState = MenuState.SELECT;
			}
		break;
		case MenuState.SELECT:
			controller.SetAction(VirtualIOController.GameActions.SELECT_BUTTON);
			menuState = CurrentMenu.MONEY_IN_MENU;
			menuSubState = MenuState.INIT;
		break;
		default:
		break;
		}
		break;
		
		//select the bowlers
		case CurrentMenu.SELECT_BOWLER_MENU:
		switch(menuSubState)
		{
		case MenuState.INIT:
			controller.Clear();
			trackballMove = 0;
			numBowlersSelected = 0;
			menuSubState = MenuState.WAIT;
		break;
		
		case MenuState.TRACKBALL_RIGHT:
			controller.InputDeltaVector = new Vector3(0.4f, 0, 0);
			trackballMove += controller.InputDeltaVector.y;

			if(trackballMove >= 2.0f)
			{
				controller.InputDeltaVector = Vector3.zero;
				menuSubState = MenuState.WAIT;
			}
		break;
		
		case MenuState.SELECT:
			controller.SetAction(VirtualIOController.GameActions.SELECT_BUTTON);
			numBowlersSelected++;
			
			// Stops after as many selections as Settings.Instance.NumPlayers holds, not the local
			// numPlayers; otherwise it waits again before the next press.
			if(numBowlersSelected >= Settings.Instance.NumPlayers)
			{
				menuState = CurrentMenu.MONEY_IN_MENU;
				menuSubState = MenuState.INIT;
			}
			else
			{
				waitCounter = 0;
				menuSubState = MenuState.WAIT;
			}
		break;
		case MenuState.WAIT:
			// Waits 260 frames before each bowler selection press.
			waitCounter++;				
			if(waitCounter >= 260)
				menuSubState = MenuState.SELECT;
		break;
		
		default:
		break;
		}
		break;
		
		//money in menu
		case CurrentMenu.MONEY_IN_MENU:
		// In home mode nothing happens here, so the menu machine stays on this screen.
		if(!HardwareSettings.IsHomeMode())
		{
			switch(menuSubState)
			{
			case MenuState.INIT:
				if(Adjustables.freePlayOn == 1)
				   menuSubState = MenuState.DONE;
				else
				{
					// Starting the counter at 30 makes the first WAIT frame credit a coin at once;
					// later coins follow every 30 frames.
					waitCounter = 30;
					menuSubState = MenuState.WAIT;
				}
			break;
			case MenuState.WAIT:
				waitCounter++;
				if(waitCounter >= 30)
				{
					// Each simulated coin adds the coin1 value, in cents, to the boot, audit and
					// lifetime counters, and saves the lifetime totals.
					Audits.coin1 += (ulong)Adjustables.coin1;
					Audits.coinsAtBoot += (ulong)Adjustables.coin1;
					LifetimeAudits.coin1 += (ulong)Adjustables.coin1;
					VeltaVoIO.CashAvailable(0);
					LifetimeAudits.Save();
	
					// The amount still due is the price for all players minus what
					// CashAvailable(0) returns. For example, with pricePerPlay 100 and 2 players,
					// coins keep coming while it returns less than 200.
					long amount = Adjustables.pricePerPlay * Settings.Instance.NumPlayers - VeltaVoIO.CashAvailable(0);
					if(amount <= 0)
						menuSubState = MenuState.DONE;
					else
						waitCounter = 0;
				}
			break;
			case MenuState.DONE:
				menuState = CurrentMenu.SELECT_BOWLER_MENU;
				menuSubState = MenuState.INIT;
			break;
			}
		}
		break;
		
		//select the game type
		case CurrentMenu.GAME_TYPE_MENU:
		switch(menuSubState)
		{
		case MenuState.INIT:
			controller.Clear();
			waitCounter = 0;
			menuSubState = MenuState.WAIT;
		break;
		case MenuState.WAIT:
			waitCounter++;
			// Gives the game type screen 80 frames before pressing select, which takes the default
			// choice.
			if(waitCounter >= 80)
				menuSubState = MenuState.DONE;
		break;
		case MenuState.DONE:
			controller.SetAction(VirtualIOController.GameActions.SELECT_BUTTON);
			menuState = CurrentMenu.NUM_PLAYERS_MENU;
			menuSubState = MenuState.INIT;
		break;
		default:
		break;
		}
		break;
		}
	}

	void UpdateGameState()
	{
		const float cThrowSpeed = 0.7f;

		// The Bowling state name decides which screen is being played. gameState then tracks
		// progress within that screen and is returned to IDLE after each button press, so the next
		// screen starts fresh.
		switch(bowlingGame.GetState().GetStateName())
		{
		case "StateOnApproach":
		{
			// Clearing every frame means only the moves issued below during this frame reach the
			// game.
			controller.Clear();
	
			switch(gameState)
			{
			case GameState.IDLE:
			break;
			case GameState.APPROACH:
				if(bowlingGame.GetCurrentThrow() == Bowling.THROW_NUMBER.FIRST_THROW)
				{
					//strike
					if(bowlingGame.CurrentPlayer.GetBowlerData().Handedness == BowlerData.ThrowArm.LEFT)
						seekPosX = -ThrowStrikeSeekPosX;
					else
						seekPosX = ThrowStrikeSeekPosX;
				}
				else 
				{
					//spare
					Lane lane = GameObject.Find("lane_01").GetComponent<Lane>();
					List<Pin> pins = lane.GetPins();
	
					// Sentinels that any standing pin replaces. If every pin is down, the midpoint
					// works out to 500 + (-1000 / 2) = 0, the lane centre.
					float min = 500;
					float max = -500;
					foreach(Pin pin in pins)
					{
						if(!pin.IsDown())
						{
							if(pin.transform.position.x < min)
								min = pin.transform.position.x;
	
							if(pin.transform.position.x > max)
								max = pin.transform.position.x;
						}
					}
	
					// On a split it aims at the lowest-x standing pin; otherwise at the midpoint
					// of the standing pins. For example, pins standing at x -0.2 and 0.3 give
					// 0.05.
					if(IsSplit(pins))
					{
						seekPosX = min;
					}
					else
					{
						seekPosX = min + (max - min) / 2;
					}
				}

				// The direction is fixed here. The positioning states then move until the ball
				// reaches or passes seekPosX.
				if(seekPosX > bowlingBall.GetPosition().x)
					gameState = GameState.POSITION_RIGHT;
				else
					gameState = GameState.POSITION_LEFT;
			break;
			case GameState.POSITION_LEFT:
				controller.TrackballMove(180, cThrowSpeed);

				if(bowlingBall.GetPosition().x <= seekPosX)
				{
					gameState = GameState.BACKSWING;
				}
			break;
			case GameState.POSITION_RIGHT:
				controller.TrackballMove(0, cThrowSpeed);
	
				if(bowlingBall.GetPosition().x >= seekPosX)
				{
					gameState = GameState.BACKSWING;
				}
			break;
			case GameState.BACKSWING:
				// One backswing move is sent and then cleared. The throw follows 0.6 seconds
				// later.
				controller.TrackballMove(-90, 30);
				controller.Clear();

				timer = Time.time + 0.6f;
				gameState = GameState.THROW_BALL;
			break;
			case GameState.THROW_BALL:
				if(Time.time >= timer)
				{
					const float maxSpeed = 18f;
					// The throw speed is half of maxSpeed: 18 - 9 = 9.
					ballThrowVelocity = maxSpeed - (maxSpeed * 0.5f);
	
					controller.TrackballMove(95, ballThrowVelocity);
					seekPosX = 0;
					waitCounter = 0;
					gameState = GameState.THROW_BALL_UPDATE;
				}
			break;
			case GameState.THROW_BALL_UPDATE:
				controller.TrackballMove(90, ballThrowVelocity);

				waitCounter++;
				// The forward move is repeated for 11 frames, as waitCounter counts 1 to 11. It
				// then clears and idles until the next READY_TO_THROW event.
				if(waitCounter > 10)
				{
					controller.Clear();
					gameState = GameState.IDLE;
				}
			break;
			}
		}
		break;
		case "StateScoresScreen":
		{
			switch(gameState)
			{
				case GameState.IDLE:
				{
					waitCounter = 0;
					gameState = GameState.SCORES;
				}
				break;
				case GameState.SCORES:
				{
					waitCounter++;
					// The score screen is held for 30 frames before select is pressed.
					if(waitCounter >= 30)
					{
						controller.SetAction(VirtualIOController.GameActions.SELECT_BUTTON);
						gameState = GameState.IDLE;
					}
				}
				break;
			}
		}
		break;
		case "StatePlayAgain":
		{
			switch(gameState)
			{
				case GameState.IDLE:
				{
					waitCounter = 0;
					gameState = GameState.PLAY_AGAIN;
				}
				break;
				case GameState.PLAY_AGAIN:
				{
					// A single sideways delta is applied before waiting 60 frames and pressing
					// select.
					controller.InputDeltaVector = new Vector3(20, 0, 0);
					waitCounter = 0;
					gameState = GameState.EXIT;
				}
				break;
				case GameState.EXIT:
				{
					waitCounter++;
					if(waitCounter >= 60)
					{
						controller.SetAction(VirtualIOController.GameActions.SELECT_BUTTON);
						gameState = GameState.IDLE;
					}
				}
				break;
			}
		}
		break;
		case "StateEndOfGameScreen":
		{
			switch(gameState)
			{
				case GameState.IDLE:
				{
					// The end-of-game screen is held 2 seconds before select is pressed.
					timer = Time.time + 2.0f;
					gameState = GameState.WAIT;
				}
				break;
				case GameState.WAIT:
				{
					if(Time.time > timer)
					{
						controller.SetAction(VirtualIOController.GameActions.SELECT_BUTTON);
						gameState = GameState.IDLE;
					}
				}
				break;
			}
		}
		break;
		}
	}

	void UpdateAttractState()
	{
		// Once the attract delay has passed, start is pressed every frame until the settings
		// report an attract game.
		if(!Settings.Instance.IsAttractGame() && Time.time > timer)
		{
			controller.SetAction(VirtualIOController.GameActions.START_BUTTON);
		}
	}

	void OnEnable()
	{
		// StartThrow is listened for only while enabled, so Activate and DeActivate also turn
		// throwing on and off.
		EventManager.StartListening(EventManager.EventID.READY_TO_THROW, StartThrow);
	}
	
	void OnDisable()
	{
		EventManager.StopListening(EventManager.EventID.READY_TO_THROW, StartThrow);
	}

	void StartThrow()
	{
		// A first throw gets hook -3 for right-handed bowlers and +3 for left-handed; later throws
		// use 0, so spares go straight.
		int hookValue = -3;
		if(bowlingGame.GetCurrentThrow() == Bowling.THROW_NUMBER.FIRST_THROW)
		{
			//strike
			if(bowlingGame.CurrentPlayer.GetBowlerData().Handedness == BowlerData.ThrowArm.LEFT)
				hookValue = -hookValue;
		}
		else 
		{
			hookValue = 0;
		}

		HookSelector hookSelector = GameObject.Find("UI Canvas").transform.Find("HookIndicator").GetComponent<HookSelector>();
		hookSelector.SetHookValue(hookValue);
		// Sets the on-screen selector and also broadcasts the change, so listeners see the same
		// value a player would produce.
		EventManager.TriggerEvent(EventManager.EventID.HOOK_SELECTION_CHANGED, hookValue);

		// Hands control to the APPROACH case of UpdateGameState on the next frame.
		gameState = GameState.APPROACH;
	}

	/// <summary>
	/// Needs at least ten pins in the list's order. It is true when indices 0, 1, 2 and 4 are down,
	/// 7 or 8 is down, and each side keeps a standing pin: 3 or 6, and 5 or 9.
	/// </summary>
	bool IsSplit(List<Pin> pins)
	{
		bool result = false;

		if(	pins[0].IsDown() 
			&& pins[1].IsDown()
			&& pins[2].IsDown()
			&& pins[4].IsDown()
			&& (pins[7].IsDown() || pins[8].IsDown())
			&& (!pins[3].IsDown() || !pins[6].IsDown())
			&& (!pins[5].IsDown() || !pins[9].IsDown())
		)
		{
			result = true;
		}

		return result;
	}
}
