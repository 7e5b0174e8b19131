/*
 * Coordinates the bowling HUD. It keeps a list of UIObjects that register themselves, fans game
 * events out to them (start, throw prepared, ball thrown), and reports whether any of them is
 * still animating. It also holds the all-players and mini Scoreboards. During the approach, a held
 * SELECT_DOWN keeps the full scoreboard slid in, and the mini scoreboard slides off when its time
 * runs out, on any input, or on a throw.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
    private Scoreboard playerScores;
    private CurrentPlayerScoreboard currentPlayerScoreboard;
    private HookSelector hookSelector;
    private Bowling bowlingGame;

    private Scoreboard miniScores;
    private bool miniScoresActive;
    private float miniScoresTimer;

    private List<UIObject> uiObjects;

    private VirtualIOController virtualController;

    private GameObject leftRightMarker;

    /// <summary>
    /// Finds every HUD object by its scene name, so renaming "UI Canvas" or one of its children
    /// breaks the lookups here.
    /// </summary>
    void Awake()
    {
        uiObjects = new List<UIObject>();

        GameObject mainComponents = GameObject.Find("UI Canvas");

        GameObject scoreBoard = mainComponents.transform.Find("AllPlayersScoreboard").gameObject;
        playerScores = scoreBoard.GetComponent<Scoreboard>();

        scoreBoard = mainComponents.transform.Find("MiniScoreboard").gameObject;
        miniScores = scoreBoard.GetComponent<Scoreboard>();

        currentPlayerScoreboard = mainComponents.transform.Find("CurrentPlayerScoreboard").GetComponent<CurrentPlayerScoreboard>();

        GameObject hook = mainComponents.transform.Find("HookIndicator").gameObject;
        hookSelector = hook.GetComponent<HookSelector>();

        InputManager inputMgr = GameObject.Find("InputManager").GetComponent<InputManager>();
        virtualController = inputMgr.GetController();

        bowlingGame = GameObject.Find("GameManager").GetComponent<Bowling>();

        leftRightMarker = GameObject.Find("LeftRightMarker");
    }

    void Update()
    {
        if (bowlingGame.GetState().GetStateName() == "StateOnApproach")
        {
            if (bowlingGame.CurrentPlayer.GetBowler().IsOnApproach())
            {
                // The controller is fetched again if it was not available when Awake ran.
                if (virtualController == null)
                {
                    InputManager inputMgr = GameObject.Find("InputManager").GetComponent<InputManager>();
                    virtualController = inputMgr.GetController();
                }

                if (virtualController.IsActionSet(VirtualIOController.GameActions.SELECT_DOWN))
                {
                    // Called each frame the button is down, which is what keeps the Scoreboard
                    // state machine in the shown state.
                    playerScores.SlideInActivated();
                }
            }
        }

        // Show mini scores till a throw is made and it slides off
        if (miniScoresActive)
        {
            // Any non-zero input delta counts as player activity and dismisses the mini scoreboard
            // early.
            if (Time.time >= miniScoresTimer || virtualController.InputDeltaVector.magnitude > 0)
            {
                // slide off if mini scores still active
                Animation anim = miniScores.GetComponent<Animation>();
                anim.Play("SlideOff");
                miniScoresActive = false;
            }
        }

    }

    void OnEnable()
    {
        EventManager.StartListening(EventManager.EventID.START_GAME, StartGame);
        EventManager.StartListening(EventManager.EventID.BALL_THROWN, BallThrown);
        EventManager.StartListening(EventManager.EventID.NEXT_BOWLER_UP, StartNewBowler);
    }

    void OnDisable()
    {
        EventManager.StopListening(EventManager.EventID.START_GAME, StartGame);
        EventManager.StopListening(EventManager.EventID.BALL_THROWN, BallThrown);
        EventManager.StopListening(EventManager.EventID.NEXT_BOWLER_UP, StartNewBowler);
    }

    /// <summary>
    /// Called from UIObject.Start, so the list fills only after the registered objects have
    /// started.
    /// </summary>
    public void RegisterObject(UIObject uiObj)
    {
        uiObjects.Add(uiObj);
    }

    /// <summary>
    /// Refreshes the current-player display and both scoreboards up to the game's current frame.
    /// </summary>
    public void PrepForThrow(Bowling game)
    {
        this.currentPlayerScoreboard.UpdateScores(game);
        this.playerScores.UpdateScores(game.CurrentFrame);

        // Main and mini scoreboards always display scores till the current frame
        this.miniScores.UpdateScores(game.CurrentFrame);
    }

    public void SetupHUDForThrow(Bowling game)
    {
        // Each object resets for the new throw before the whole HUD starts sliding on.
        foreach(UIObject uiObj in uiObjects)
        {
            uiObj.PrepareForThrow(game);
        }

        // slide onto screen.
        SlideUIOn();
    }

    public void ResetHUDOffScreen()
    {
        foreach (UIObject uiObj in uiObjects)
        {
            uiObj.ResetOffScreen();
        }
    }

    /// <summary>
    /// Returns true only when no registered object is playing an animation, including when the list
    /// is empty.
    /// </summary>
    public bool IsHUDInPlace()
    {
        bool inPlace = true;

        foreach (UIObject uiObj in uiObjects)
        {
            if (uiObj.IsAnimating())
            {
                inPlace = false;
            }
        }
        
        return inPlace;
    }

    void StartGame(int numPlayers)
    {
        foreach (UIObject uiObj in uiObjects)
        {
            uiObj.StartGame(numPlayers);
        }

        // mini scoreboard is not visible when the game is started
        miniScoresActive = false;
        miniScoresTimer = 0.0f;

        // enable or disable lane left right marker
        if (Adjustables.useLaneLeftRightMarker == 0)
        {
            // A setting of 0 hides the lane marker; any other value shows it.
            leftRightMarker.SetActive(false);
        }
        else
        {
            leftRightMarker.SetActive(true);
        }
    }

    void BallThrown()
    {
        // Starts the HUD slide-off. PowerMeter delays its own slide-off.
        SlideUIOff();

        if (miniScoresActive)
        {
            // slide off miniscores as another thrown ball 
            Animation anim = miniScores.GetComponent<Animation>();
            anim.Play("SlideOff");
            miniScoresActive = false;
        }

    }

    void SlideUIOn()
    {
        foreach (UIObject uiObj in uiObjects)
        {
            uiObj.SlideOn();
        }
    }

    void SlideUIOff()
    {
        foreach (UIObject uiObj in uiObjects)
        {
            uiObj.SlideOff();
        }

    }

    void StartNewBowler(int hookIdx)
    {
        // Hook indexes outside the inclusive Bowler range are ignored, and the selector keeps its
        // previous value.
        if (hookIdx >= Bowler.fullLeftHookIdx && hookIdx <= Bowler.fullRightHookIdx)
        {
            hookSelector.SetHookValue(hookIdx);
        }
    }
}
