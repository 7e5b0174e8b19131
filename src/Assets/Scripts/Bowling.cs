/*
 * Runs a single-lane bowling game through a finite state machine. Start builds the game state
 * objects, sets the machine to idle, and LateUpdate steps it once per frame. The states call the
 * public methods here to start a game, set up throws, move to the next player or frame, and check
 * for the end of a frame or game. currentPlayer and currentFrame are the shared position in the
 * game. EventManager subscriptions pass time-outs, throw velocity and hook changes to the current
 * player, and EndOfGame adds the finished game to the audit totals.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bowling : MonoBehaviour {
	
	/// <summary>
	/// These are public so callers can pass them to SetState or SetNextState. Start replaces
	/// whatever they held with new state objects.
	/// </summary>
	public FSMState<Bowling>		stateIdle;
	public FSMState<Bowling>		stateStartGame;
	public FSMState<Bowling>		statePrepForThrow;
	public FSMState<Bowling>		stateCameraFlyIn;
	public FSMState<Bowling>		stateOnApproach;
	public FSMState<Bowling>		stateBallRolling;
	public FSMState<Bowling>		statePinsFalling;
	public FSMState<Bowling>		statePinSetter;
	public FSMState<Bowling>		stateScoresScreen;
	public FSMState<Bowling>		statePlayAgain;
	public FSMState<Bowling>		stateThrowComplete;
	public FSMState<Bowling>		stateReplay;
	public FSMState<Bowling>		stateNextUp;
	public FSMState<Bowling>		stateEnterInitials;
	public FSMState<Bowling>		stateNakedBowlEarned;
	public FSMState<Bowling>		stateBeerFrame;
	public FSMState<Bowling>		stateTournamentBracket;
	public FSMState<Bowling>		stateTournamentNextGame;
	public FSMState<Bowling>		stateTournamentGameOverScreen;
	public FSMState<Bowling>		stateBowlerCelebrate;
	public FSMState<Bowling>		stateEntryScreen;
	public FSMState<Bowling>		stateEndOfGameScreen;
	public FSMState<Bowling>		state300Game;
	public FSMState<Bowling>		stateHighScores;
	public FSMState<Bowling>		stateScreenGraphic;
	public FSMState<Bowling>		stateClub300Screen;
	public FSMState<Bowling>		stateGameWinner;
	public FSMState<Bowling>		stateMoneyScreen;

	private FiniteStateMachine<Bowling> FSM;
	private int						numPlayers;
	private int						numFrames;
	private List<Player>			players;
	/// <summary>
	/// Index into players. CurrentPlayer and the event handlers read players[currentPlayer] with no
	/// bounds check, so StartGame must fill players before they run.
	/// </summary>
	private int						currentPlayer;
	/// <summary>
	/// Zero-based frame index. With numFrames at 10, the last frame is 9.
	/// </summary>
	private int						currentFrame;
	/// <summary>
	/// Either NoRedPin or the pin index passed to lane.ResetPins on the first throw of a frame. A
	/// value of 0 marks the front pin.
	/// </summary>
	private int						redPinIndex;
	private VirtualIOController		controller;
	
	public const int NoRedPin = -1;

	/// <summary>
	/// Matches the player's per-frame throw count, which GetCurrentThrow and SetupThrow cast
	/// straight to this enum.
	/// </summary>
	public enum THROW_NUMBER {
		FIRST_THROW,
		SECOND_THROW,
		THIRD_THROW,
		NUM_THROWS
	}

	/// <summary>
	/// Caches the shared input controller and clears it so the game begins with no leftover input.
	/// </summary>
	private void Start() {
		GameObject objInputManager = GameObject.Find("InputManager"); 
		InputManager inputMgr = (InputManager)objInputManager.GetComponent("InputManager");
		controller = inputMgr.GetController();
		controller.Clear();

		players = new List<Player>();

		// initial state
		numPlayers = 1;
		numFrames = 10;

		stateIdle = new GameStateIdle();
		stateStartGame = new GameStateStartGame();
		statePrepForThrow = new GameStatePrepForThrow();
		stateOnApproach = new GameStateOnApproach();
		stateBallRolling = new GameStateBallRolling();
		statePinsFalling = new GameStatePinsFalling();
		stateThrowComplete = new GameStateThrowComplete();
		stateScoresScreen = new GameStateScoresScreen();
		statePlayAgain = new GameStatePlayAgain();
		stateReplay = new GameStateReplay();
		stateNextUp = new GameStateNextUp();
		stateCameraFlyIn = new GameStateCameraFlyIn();
		statePinSetter = new GameStatePinSetter();
		stateEnterInitials = new GameStateEnterInitials();
		stateNakedBowlEarned = new GameStateNakedBowlEarned();
		stateBeerFrame = new GameStateBeerFrame();
		stateTournamentBracket = new GameStateTournBracket();
		stateTournamentNextGame = new GameStateTournNextGame();
		stateTournamentGameOverScreen = new GameStateTournEndGameScreen();
		stateBowlerCelebrate = new GameStateBowlerCelebrate();
		stateEntryScreen = new GameStateEntryScreen();
		stateEndOfGameScreen = new GameStateEndOfGameScreen();
		state300Game = new GameState300Game();
		stateHighScores = new GameStateHighScores();
		stateScreenGraphic = new GameStateScreenGraphic();
		stateClub300Screen = new GameStateClub300Screen();
		stateGameWinner = new GameStateWinnerScreen();
		stateMoneyScreen = new GameStateMoneyScreen();

		FSM = new FiniteStateMachine<Bowling>();
		// The machine starts in stateIdle. Nothing runs until a state change is requested through
		// SetState.
		FSM.Configure( this, stateIdle );
	}

	private void Awake() {
	}

	public void SetState(FSMState<Bowling> newState) {
		FSM.ChangeState(newState);
	}

	public FSMState<Bowling> GetState() {
		return FSM.GetState();
	}
	
	/// <summary>
	/// The controller is cleared after the machine updates, so input gathered this frame is not
	/// seen again next frame.
	/// </summary>
	private void LateUpdate() {
		FSM.Update();
		controller.Clear();
	}

	/// <summary>
	/// Each StartListening here has a matching StopListening in OnDisable, so handlers are not
	/// called while the component is disabled.
	/// </summary>
	private void OnEnable() {
		EventManager.StartListening(EventManager.EventID.TIME_OUT_WARNING, TimeOutWarning);
		EventManager.StartListening(EventManager.EventID.TIME_OUT, TimeOut);
		EventManager.StartListening(EventManager.EventID.THROW_VELOCITY_SET, ThrowVelocitySet);
		EventManager.StartListening(EventManager.EventID.HOOK_SELECTION_CHANGED, HookChanged);
		EventManager.StartListening(EventManager.EventID.RESET_BACKSWING, ResetBackswing);
	}

	private void OnDisable() {
		EventManager.StopListening(EventManager.EventID.TIME_OUT_WARNING, TimeOutWarning);
		EventManager.StopListening(EventManager.EventID.TIME_OUT, TimeOut);
		EventManager.StopListening(EventManager.EventID.THROW_VELOCITY_SET, ThrowVelocitySet);
		EventManager.StopListening(EventManager.EventID.HOOK_SELECTION_CHANGED, HookChanged);
		EventManager.StopListening(EventManager.EventID.RESET_BACKSWING, ResetBackswing);
	}

	private void TimeOutWarning() {
		CurrentPlayer.TimeOutWarning();
	}

	/// <summary>
	/// A backswing reset throws away the replay recorded so far.
	/// </summary>
	private void ResetBackswing() {
		ReplayManager replayManager = GameObject.Find("ReplayManager").GetComponent<ReplayManager>();
		replayManager.CancelRecording();
	}

	private void ThrowVelocitySet(int velocity) {
		CurrentPlayer.ThrowVelocitySet(velocity);
	}

	/// <summary>
	/// Exact equality with numFrames - 1, so with 10 frames only index 9 counts.
	/// </summary>
	public bool IsLastFrame() {
		return (currentFrame == numFrames - 1);
	}

	public void StartGame() {
		// start at the frame before frame one
		// this is so that the UpdateToNextFrame call in stateStartGame works correctly.
		currentFrame = (Settings.Instance.IsTournament) ? (0) : (Adjustables.startFrame - 1);
		currentPlayer = 0;
		numFrames = 10;	// keep this at ten
		// Each first throw of a frame rechooses this in SetupThrow. SetupRedPin below assigns each
		// player's red-pin frame.
		redPinIndex = NoRedPin;

		// start off without the loading screen
		GameObject go = GameObject.Find("LoadingScreenCanvas");
		if (go != null) {
			LoadingScreen ls = go.transform.Find("LoadingScreen").GetComponent<LoadingScreen>();
			if (ls != null) {
				ls.DeActivate();
			}

			// show the bowl overlay if this is an attract game
			GameObject attractBowlCanvas = GameObject.Find("AttractBowlCanvas");
			GameObject attractBowlOverlay = attractBowlCanvas.transform.Find("AttractBowlOverlay").gameObject;
			if (Settings.Instance.IsAttractGame()) {
				attractBowlOverlay.SetActive(true);
			}
			else {
				attractBowlOverlay.SetActive(false);
			}
		}

		Lane lane = GameObject.Find("lane_01").GetComponent<Lane>();
		lane.StartGame();

		// setup players, seating one at the lane to bowl
		if (Settings.Instance.IsTournament) {
			int currentRound = TournamentManager.Instance.GetCurrentRound();
			int currentGame = TournamentManager.Instance.GetCurrentGame();
			numPlayers = 2;
			players.Clear();
			TournamentPlayer tp1 = TournamentManager.Instance.GetPlayer(currentRound, currentGame, 0);
			TournamentPlayer tp2 = TournamentManager.Instance.GetPlayer(currentRound, currentGame, 1);
			Player player1 = new Player(numFrames, tp1.GetBowlerData(), 0, tp1.GetName());
			player1.StartGame();
			player1.BowlerUp(lane);		// bowler up for the first player
			players.Add(player1);
			Player player2 = new Player(numFrames, tp2.GetBowlerData(), 1, tp2.GetName());
			player2.StartGame();
			player2.BowlerSit(lane);	// the second bowler has to wait his turn
			players.Add(player2);
		}
		else {
			// Outside tournaments the player count comes from the attract or normal setting. Each
			// player gets the bowler data for its index and the name "AAA".
			if (Settings.Instance.IsAttractGame()) {
				numPlayers = Settings.Instance.AttractGameNumPlayers;
			}
			else {
				numPlayers = Settings.Instance.NumPlayers;
			}

			players.Clear();
			for (int i = 0; i < numPlayers; ++i) {
				Player player = new Player(numFrames, Settings.Instance.GetBowlerData(i), i, "AAA");
				player.StartGame();
				if (i == 0) {
					player.BowlerUp(lane);		// bowler up for the first player
				}
				else {
					player.BowlerSit(lane);	// the second bowler has to wait his turn
				}
				
				players.Add( player );
			}
		}

		SetupRedPin();
	}

	/// <summary>
	/// True for a 300, for a table that isn't full, or for a score at least the lowest entry. For
	/// example, if the table is full and its lowest score is 150, a 150 qualifies and a 149 does
	/// not.
	/// </summary>
	public bool HasHighScore(Player player) {
		bool playerHasHighScore = false;
		HighScores highScores = HighScoresManager.Instance.GetHighScores();
		int lowScore = highScores.GetLowestScore();
		int playerScore = player.GetScore();
		if (playerScore == 300 || highScores.GetNumberEntries() < highScores.GetMaxEntries() || playerScore >= lowScore) {
			playerHasHighScore = true;
		}
		return playerHasHighScore;
	}
	
	public void UpdateToNextPlayer() {
		Lane lane = GameObject.Find("lane_01").GetComponent<Lane>();

		// sit down the player that was just up
		if (numPlayers > 1) {
			// Post-increment keeps the old index in lastPlayer before wrapping. For example, with
			// 3 players at index 2, lastPlayer is 2 and currentPlayer becomes 0.
			int lastPlayer = currentPlayer++;
			if (currentPlayer >= numPlayers) {
				currentPlayer = 0;
			}

			players[lastPlayer].BowlerSit(lane);
		}

		// stand the bowler back up
		players[currentPlayer].BowlerUp(lane);
		
		// reset the current throw
		CurrentPlayer.ResetThrowCount();

		// Broadcasts the new bowler's stored hook value so listeners can show that player's
		// setting.
		EventManager.TriggerEvent( EventManager.EventID.NEXT_BOWLER_UP, CurrentPlayer.HookValue );
	}

	public void UpdateToNextFrame() {
		// Capped so currentFrame never goes past numFrames.
		if (currentFrame < numFrames) {
			++currentFrame;
		}
	}

	/// <summary>
	/// The game ends only when the last frame (or beyond) is current and every player has finished
	/// it.
	/// </summary>
	public bool IsEndOfGame() {
		bool endOfGame = false;
		if (currentFrame >= numFrames-1) {
			if (IsEndOfFrame()) {
				endOfGame = true;
			}
		}
		return endOfGame;
	}

	public bool IsEndOfFrame() {
		bool endOfFrame = false;
		int numFramesDone = 0;
		// The last-frame flag is passed on so each player can judge completion by last-frame
		// rules.
		bool isLastFrame = (currentFrame >= numFrames-1) ? (true) : (false);
		foreach (Player player in players) {
			if (player.HasFinishedFrame( currentFrame, isLastFrame )) {
				++numFramesDone;
			}
		}
		// Compared with numPlayers, not players.Count.
		if (numFramesDone == numPlayers) {
			endOfFrame = true;
		}
		return endOfFrame;
	}

	/// <summary>
	/// For each player: ends the player's game, prints prizes unless this is an attract game, and
	/// adds the score to the overall and per-character audit totals.
	/// </summary>
	public void EndOfGame() {
		// Record The Audits
		foreach (Player player in players) {
			player.EndOfGame();
			if (!Settings.Instance.IsAttractGame()) {
				GameObject.Find("AppManager").GetComponent<PrinterManager>().PrintPrizes(player);
			}

			Audits.gamesFinished++;
			Audits.totalScore += (uint)player.GetScore();
			switch (player.GetBowlerData().Bowler) {
			case BowlerData.Character.PETER:
				Audits.peterGames++;
				Audits.peterTotalScore += (uint)player.GetScore();
				// Integer division of unsigned totals, so averages are truncated. For example, a
				// total of 451 over 3 games stores 150.
				Audits.peterAvgScore = Audits.peterTotalScore / Audits.peterGames;
				break;
			case BowlerData.Character.LOIS:
				Audits.loisGames++;
				Audits.loisTotalScore += (uint)player.GetScore();
				Audits.loisAvgScore = Audits.loisTotalScore / Audits.loisGames;
				break;
			case BowlerData.Character.BRIAN:
				Audits.brianGames++;
				Audits.brianTotalScore += (uint)player.GetScore();
				Audits.brianAvgScore = Audits.brianTotalScore / Audits.brianGames;
				break;
			case BowlerData.Character.STEWIE:
				Audits.stewieGames++;
				Audits.stewieTotalScore += (uint)player.GetScore();
				Audits.stewieAvgScore = Audits.stewieTotalScore / Audits.stewieGames;
				break;
			case BowlerData.Character.CHRIS:
				Audits.chrisGames++;
				Audits.chrisTotalScore += (uint)player.GetScore();
				Audits.chrisAvgScore = Audits.chrisTotalScore / Audits.chrisGames;
				break;
			case BowlerData.Character.MEG:
				Audits.megGames++;
				Audits.megTotalScore += (uint)player.GetScore();
				Audits.megAvgScore = Audits.megTotalScore / Audits.megGames;
				break;
			case BowlerData.Character.QUAGMIRE:
				Audits.quagmireGames++;
				Audits.quagmireTotalScore += (uint)player.GetScore();
				Audits.quagmireAvgScore = Audits.quagmireTotalScore / Audits.quagmireGames;
				break;
			case BowlerData.Character.CLEVELAND:
				Audits.clevelandGames++;
				Audits.clevelandTotalScore += (uint)player.GetScore();
				Audits.clevelandAvgScore = Audits.clevelandTotalScore / Audits.clevelandGames;
				break;
			default:
				Debug.Log("Bowling.EndOfGame invalid bowler data");
				break;
			}
			// The score bands don't overlap. Scores below 100 count in none of them, and 300 has
			// its own counter.
			if (player.GetScore() >= 100 && player.GetScore() <= 199) {
				Audits.gamesOver100++;
			}
			if (player.GetScore() >= 200 && player.GetScore() <= 299) {
				Audits.gamesOver200++;
			}
			if (player.GetScore() == 300) {
				Audits.num300Games++;
			}
		}
		// The overall average covers every finished game, not just this one.
		Audits.averageScore = Audits.totalScore / Audits.gamesFinished;
		Audits.Save();
		LifetimeAudits.Save();

		// End the recording of the replay
		// in a Tournament the last replay of the game over screen will last for 2 games
		if (!Settings.Instance.IsTournament || TournamentManager.Instance.IsTournamentOver()) {
			ReplayManager replayManager = GameObject.Find("ReplayManager").GetComponent<ReplayManager>();
			replayManager.EndOfGame();
		}

	}

	public FSMState<Bowling> GetNextState() {
		return FSM.NextState;
	}
	
	public void SetNextState(FSMState<Bowling> stateToSet) {
		FSM.NextState = stateToSet;
	}

	/// <summary>
	/// After the player is readied, READY_TO_THROW puts GameCamera into ball tracking when the lane
	/// marker adjustable is on.
	/// </summary>
	public void BeginThrow() {
		players[currentPlayer].ReadyToThrow();

		EventManager.TriggerEvent(EventManager.EventID.READY_TO_THROW);
	}

	public THROW_NUMBER GetCurrentThrow() {
		return (THROW_NUMBER)CurrentPlayer.GetCurrentThrowNumber();
	}

	/// <summary>
	/// Prepares the pins for the current player's next throw and counts the throw as a strike or
	/// spare attempt in the audits.
	/// </summary>
	public void SetupThrow() {
		THROW_NUMBER currentThrow = (THROW_NUMBER)CurrentPlayer.GetCurrentThrowNumber();

		players[currentPlayer].PrepareToBowl();		// cue up a new boolean array for the pins

		// Setup the Pins for the next throw (should we lower the pins?)
		Lane lane = GameObject.Find("lane_01").GetComponent<Lane>();
		if (Settings.Instance.IsAttractGame()) {
			// Reset the 10 pins for the first throw
			if (currentThrow == THROW_NUMBER.FIRST_THROW) {
				lane.ResetPins(-1);
			}
		}
		else {
			// Reset the 10 pins for the first throw
			if (currentThrow == THROW_NUMBER.FIRST_THROW) {
				redPinIndex = Bowling.NoRedPin;
				// A red pin needs red-pin games turned on and a red-pin frame assigned to the
				// player, and it never appears on frame index 9. On the player's own red-pin frame
				// the front pin is red. On other frames, Random.Range(1, 10) picks pin 1 to 9,
				// because the integer upper bound is excluded.
				if (Adjustables.redPinGame == 1 && CurrentPlayer.GetRedPinFrame() != Bowling.NoRedPin && currentFrame != 9) {
					if (CurrentPlayer.GetRedPinFrame() == currentFrame) {
						redPinIndex = 0;
					}
					else {
						redPinIndex = Random.Range(1, 10);
					}
				}
				lane.ResetPins(redPinIndex);
				++Audits.strikesAttempted;
			}
			// Reset all 10 pins for second throw of last frame if pin fell yet not one was knocked down on the first throw
			// or if there was a strike on the previous throw
			else if (IsLastFrame()) {
				int numThrows = CurrentPlayer.GetCurrentThrowNumber();
				if (numThrows == (int) Bowling.THROW_NUMBER.SECOND_THROW &&
					CurrentPlayer.IsStrike(currentFrame, (int) Bowling.THROW_NUMBER.FIRST_THROW))
				{
					lane.ResetPins(Bowling.NoRedPin);
					++Audits.strikesAttempted;
				}
				else if (numThrows == (int) Bowling.THROW_NUMBER.THIRD_THROW)
				{
					// Reset all 10 pins on the third throw of the last frame if a strike was thrown on the first or second
					// or if there was a spare
					if (CurrentPlayer.IsStrike(currentFrame, (int) Bowling.THROW_NUMBER.SECOND_THROW) ||
						CurrentPlayer.IsSpare(currentFrame))
					{
						lane.ResetPins(Bowling.NoRedPin);
						++Audits.strikesAttempted;
					}
				}
				else {
					// A second throw in the last frame that follows a non-strike counts as a spare
					// attempt. A third throw with no full rack adds to neither tally.
					++Audits.sparesAttempted;
				}
			}
			else {
				++Audits.sparesAttempted;
			}
		}
	}

	public Player GetPlayer(int playerIndex) {
		Player player = null;

		// Returns null for an index outside 0 to numPlayers - 1.
		if (playerIndex >= 0 && playerIndex < numPlayers) {
			player = players[playerIndex];
		}

		return player;
	}

	public Player GetLeader() {
		Player leadingPlayer = null;
		int currentLeaderScore = -1;
		foreach (Player player in players) {
			// The comparison is strict, so on a tie the earlier player in the list stays the
			// leader. For example, scores 120, 150, 150 give the second player. Returns null when
			// there are no players.
			if (player.GetScore() > currentLeaderScore) {
				currentLeaderScore = player.GetScore();
				leadingPlayer = player;
			}
		}
		return leadingPlayer;
	}

	/// <summary>
	/// Records a time-out as a throw using the pins still standing, counts it in the audits, and
	/// lowers the sweeper and setter.
	/// </summary>
	private void TimeOut() {
		Lane lane = GameObject.Find("lane_01").GetComponent<Lane>();
		CurrentPlayer.TimeOut(CurrentFrame, lane.GetPinStatus());
		++Audits.totalThrows;
		lane.LowerSweeperAndSetter();
	}

	public bool IsCharacterInGame( string name ) {
		bool inGame = false;

		foreach (Player player in players) {
			// Exact string comparison on the character name, stopping at the first match.
			if (player.GetBowlerData().CharacterName == name) {
				inGame = true;
				break;
			}
		}

		return inGame;
	}

	private void SetupRedPin() {
		// Only red-pin games with more than one player get red-pin frames, and never in attract or
		// tournament games.
		if (Adjustables.redPinGame == 1 && !Settings.Instance.IsAttractGame() && !Settings.Instance.IsTournament) {
			if (numPlayers > 1) {
				int minFrame = Adjustables.startFrame - 1;
				List<int> validFrames = new List<int>();
				// Candidate frames run from index startFrame to 8, skipping 4. For example, a
				// startFrame of 1 gives 1, 2, 3, 5, 6, 7 and 8. A startFrame of 9 or more leaves
				// the list empty, so no frame is assigned.
				for (int frameNum = (minFrame + 1); frameNum < 9; ++frameNum) {
					if (frameNum != 4) {		// no red pin on frame 5, to break up the game a bit.
						validFrames.Add(frameNum);
					}
				}

				for (int playerIndex = 0; playerIndex < numPlayers; ++playerIndex) {
					int redPinFrame = Bowling.NoRedPin;
					if (validFrames.Count > 0) {
						// Each player draws independently, so two players can get the same frame.
						int randomNum = Random.Range(0, validFrames.Count);
						redPinFrame = validFrames[randomNum];
						players[playerIndex].SetRedPinFrame(redPinFrame);
					}
				}
			}
		}
	}

	public int GetRedPinIndex() {
		return redPinIndex;
	}

	public bool IsFrontPinRed() {
		return (redPinIndex == 0);
	}

	/// <summary>
	/// Money is only due in a paid, non-home, non-tournament, non-attract game with the three-frame
	/// option on, and only at frame index 3 or 6. In every other case the result is 0.
	/// </summary>
	public int CalcMoneyDue() {
		int moneyDue = 0;
		if (!HardwareSettings.IsHomeMode() && Adjustables.freePlayOn == 0 && !Settings.Instance.IsTournament 
			&& !Settings.Instance.IsAttractGame()
			&& Adjustables.threeFrameGame == 1) {
			if (currentFrame == 3 || currentFrame == 6) {
				CoinManager coinMgr = GameObject.Find("AppManager").GetComponent<CoinManager>();
				moneyDue = coinMgr.GetMoneyDue();
			}
		}

		return moneyDue;
	}

	public void PlayerTickets(int playerIdx, int numTickets) {
		// Rejects bad indexes, ticket dispensing turned off, tournaments, attract games, and
		// counts of zero or less.
		if (playerIdx < 0 || playerIdx >= NumPlayers) {
			Debug.Log("Error: Invalid Player Index sent to PlayerTickets: " + playerIdx);
			return;
		}

		if (Adjustables.dispenseTickets == 0) {
			return;
		}

		// No prizes in tournament games
		if (Settings.Instance.IsTournament) {
			return;
		}

		if (numTickets > 0 && !Settings.Instance.IsAttractGame()) {
			if (Adjustables.eTicketsUsed == 1) {
				// Only add eTickets if the eTicket dispensing settings are ON and this is a single player game
				if (Adjustables.autoTickets == 0 && NumPlayers == 1) {
					players[playerIdx].AddTickets(numTickets);
				}
			}
			else {
				players[playerIdx].AddTickets(numTickets);
			}
		} 
	}

	private void HookChanged( int hookValue ) {
		// Stored on the player so UpdateToNextPlayer can broadcast it when that player is up
		// again.
		CurrentPlayer.HookValue = hookValue;
	}

	public Player CurrentPlayer {
		get { return players[currentPlayer]; }
	}

	public Bowler CurrentBowler {
		get { return players[currentPlayer].GetBowler(); }
	}

	public int CurrentPlayerIdx {
		get { return currentPlayer; }
	}

	public int CurrentFrame {
		get { return currentFrame; }
	}

	public int NumPlayers {
		get { return numPlayers; }
	}

	/// <summary>
	/// Returns the live list, so changes made through it affect the game.
	/// </summary>
	public List<Player> Players {
		get { return players; }
	}

	public int NumFrames {
		get { return numFrames; }
	}

}
