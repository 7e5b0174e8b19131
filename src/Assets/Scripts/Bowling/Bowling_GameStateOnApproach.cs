/*
 * Runs the bowler's turn on the approach. Ball-thrown and time-out event listeners are registered
 * only between OnEnter and OnExit, and the game timeout runs through TimeManager unless this is an
 * attract game or timeouts are off. Each update checks, in this order, for a throw (go to ball
 * rolling), a timeout (wait two seconds, then go to throw complete) and, while the bowler is still
 * on the approach, hook input. A side-move helper shows once per player on a throw with pins
 * already down, provided no other helper is showing.
 */
using System;
using UnityEngine;

// The bowler is on the approach: moves left and right, sets the hook and throws, or times out
public class GameStateOnApproach : FSMState<Bowling>
{
    private const Single timeOutWarningSeconds = 15.0f;
    private const Single timeOutPauseSeconds = 2.0f;
    private const Single hookRepeatSeconds = 0.1f;
    private const Single sideMoveDistance = 0.05f;

    /// <summary>
    /// Each of these must exist as a child of UI Canvas when the state is constructed, because the
    /// constructor looks every one up by name.
    /// </summary>
    private static readonly String[] otherHelperNames = { "HelperThrowBall", "HelperHook", "HelperPowerMeter", "HelperResetBowler" };

    private VirtualIOController controller;
    private TimeManager timeManager;
    private HookSelector hookSelector;
    private Helper sideMoveHelper;
    private Helper[] otherHelpers;
    private GameObject bowlingBall;
    private Boolean ballThrown;
    private Boolean timedOut;
    private Single timer;
    /// <summary>
    /// Earliest Time.time at which a held direction may move the hook again; resetting it to 0 on
    /// enter lets the first press act at once.
    /// </summary>
    private Single hookTimer;
    /// <summary>
    /// Ball x position when the approach began; the current x is compared with it to decide when
    /// the side-move helper can go.
    /// </summary>
    private Single startBallX;

    public GameStateOnApproach()
    {
        InputManager inputManager = (InputManager)GameObject.Find("InputManager").GetComponent("InputManager");
        controller = inputManager.GetController();

        timeManager = GameObject.Find("GameManager").GetComponent<TimeManager>();

        GameObject uiCanvas = GameObject.Find("UI Canvas");
        hookSelector = uiCanvas.transform.Find("HookIndicator").GetComponent<HookSelector>();
        sideMoveHelper = uiCanvas.transform.Find("HelperSideMove").GetComponent<Helper>();
        otherHelpers = new Helper[otherHelperNames.Length];
        for (Int32 i = 0; i < otherHelperNames.Length; i++)
        {
            otherHelpers[i] = uiCanvas.transform.Find(otherHelperNames[i]).GetComponent<Helper>();
        }

        bowlingBall = GameObject.Find("BowlingBall");
    }

    public override void OnEnter(Bowling game)
    {
        ballThrown = false;
        timedOut = false;
        hookTimer = 0.0f;

        // Listeners are added here and removed in OnExit, so the flags are set only while this
        // state is current; because EventManager combines delegates, adding without removing would
        // make a callback run twice.
        EventManager.StartListening(EventManager.EventID.BALL_THROWN, BallThrown);
        EventManager.StartListening(EventManager.EventID.TIME_OUT, TimeOut);

        game.BeginThrow();

        if (!Settings.Instance.IsAttractGame() && (Adjustables.timeoutsEnabled == 1))
        {
            // Passes the operator's game timeout together with the 15-second warning constant.
            timeManager.TrackTime(Adjustables.timeOutSecondsGame, timeOutWarningSeconds);
        }

        // Show how to move the bowler for the first spare of the game
        startBallX = bowlingBall.transform.position.x;
        Lane lane = GameObject.Find("lane_01").GetComponent<Lane>();
        // Fewer than 10 standing pins means an earlier ball of the frame knocked some down; the
        // per-player count of 0 limits the helper to once per player.
        if (!Settings.Instance.IsAttractGame() &&
            (lane.GetNumPinsStanding() < 10) &&
            (game.CurrentPlayer.GetHelperCount(HelperManager.HelperType.SIDE_HELPER) == 0) &&
            !IsOtherHelperActive())
        {
            sideMoveHelper.Activate();
            game.CurrentPlayer.IncreaseHelperCount(HelperManager.HelperType.SIDE_HELPER);
        }
    }

    public override void OnExit(Bowling game)
    {
        EventManager.StopListening(EventManager.EventID.BALL_THROWN, BallThrown);
        EventManager.StopListening(EventManager.EventID.TIME_OUT, TimeOut);

        timeManager.StopTimers();

        if (sideMoveHelper.IsActive())
        {
            sideMoveHelper.DeActivate();
        }
    }

    public override void OnUpdate(Bowling game)
    {
        // A throw is checked before a timeout, so if both flags were set before this update, the
        // throw wins.
        if (ballThrown)
        {
            game.SetState(game.stateBallRolling);
        }
        else if (timedOut)
        {
            // Bowling.TimeOut has already recorded the throw and lowered the sweeper
            if (Time.time > timer)
            {
                game.SetState(game.stateThrowComplete);
            }
        }
        else if (game.CurrentBowler.IsOnApproach())
        {
            UpdateHook(game);

            // The helper hides once the ball has moved more than 0.05 units either way, for
            // example from x 0.00 to 0.06.
            if (sideMoveHelper.IsActive() && (Mathf.Abs(bowlingBall.transform.position.x - startBallX) > sideMoveDistance))
            {
                sideMoveHelper.DeActivate();
            }
        }
        else if (sideMoveHelper.IsActive() && !game.CurrentBowler.IsTimeOutAnim())
        {
            // The bowler has left the approach without playing the timeout animation, so the
            // helper is hidden.
            sideMoveHelper.DeActivate();
        }
    }

    /// <summary>
    /// Turns controller input into a hook change of one step. With hookOneStep set, each fresh left
    /// or right hit moves one step; otherwise a held direction repeats every 0.1 seconds, and left
    /// wins when both are held. The result is clamped to the bowler's full-left and full-right
    /// indexes, and only a real change updates the indicator and raises HOOK_SELECTION_CHANGED with
    /// the new value; the player's HookValue is not written here.
    /// </summary>
    private void UpdateHook(Bowling game)
    {
        Int32 step = 0;
        if (Adjustables.hookOneStep == 1)
        {
            if (controller.IsActionSet(VirtualIOController.GameActions.LEFT_HIT))
            {
                step = -1;
            }
            else if (controller.IsActionSet(VirtualIOController.GameActions.RIGHT_HIT))
            {
                step = 1;
            }
        }
        else if (Time.time >= hookTimer)
        {
            if (controller.IsActionSet(VirtualIOController.GameActions.LEFT))
            {
                step = -1;
            }
            else if (controller.IsActionSet(VirtualIOController.GameActions.RIGHT))
            {
                step = 1;
            }

            if (step != 0)
            {
                // Holding right for 0.35 seconds moves the hook at about 0, 0.1, 0.2 and 0.3
                // seconds, which is four steps.
                hookTimer = Time.time + hookRepeatSeconds;
            }
        }

        // At the full-right index, a step of +1 clamps back to the same value, so no event is
        // raised.
        Int32 hookValue = Math.Max(Bowler.fullLeftHookIdx, Math.Min(game.CurrentPlayer.HookValue + step, Bowler.fullRightHookIdx));
        if (hookValue != game.CurrentPlayer.HookValue)
        {
            hookSelector.SetHookValue(hookValue);
            EventManager.TriggerEvent(EventManager.EventID.HOOK_SELECTION_CHANGED, hookValue);
        }
    }

    private Boolean IsOtherHelperActive()
    {
        foreach (Helper helper in otherHelpers)
        {
            if (helper.IsActive())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The timers stop as soon as the event arrives; the change to the ball-rolling state waits for
    /// the next OnUpdate.
    /// </summary>
    private void BallThrown()
    {
        timeManager.StopTimers();
        ballThrown = true;
    }

    private void TimeOut()
    {
        // The two-second pause is measured from when the event arrives, not from the next update.
        timer = Time.time + timeOutPauseSeconds;
        timedOut = true;
    }

    public override String GetStateName()
    {
        return "StateOnApproach";
    }
}
