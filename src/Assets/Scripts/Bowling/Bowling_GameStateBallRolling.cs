/*
 * Runs in two phases, switched by ballDone. The roll phase ends when Ball reports it has stopped
 * rolling, when its speed has stayed at or under 0.05 for a full second, or after 12 seconds. The
 * settle phase then waits until every in-play pin is at or under 0.05, or one more second has
 * passed. On a first throw it raises SPLIT_THROWN if the standing pins form a split, then hands
 * over to the pins falling state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// From the throw to the ball in the pit (or stopped on the lane), then the pins settle
public class GameStateBallRolling : FSMState<Bowling>
{
    private const Single maxRollSeconds = 12.0f;
    private const Single stoppedSpeed = 0.05f;
    private const Single stoppedSeconds = 1.0f;
    private const Single maxSettleSeconds = 1.0f;
    private const Single settledSpeed = 0.05f;

    private Ball bowlingBall;
    private Rigidbody ballBody;
    private Boolean ballDone;
    private Single timer;
    private Single stoppedTimer;

    public GameStateBallRolling()
    {
        GameObject ballObject = GameObject.Find("BowlingBall");
        bowlingBall = ballObject.GetComponent<Ball>();
        ballBody = ballObject.GetComponent<Rigidbody>();
    }

    public override void OnEnter(Bowling game)
    {
        ballDone = false;
        timer = Time.time + maxRollSeconds;
        stoppedTimer = Time.time + stoppedSeconds;
    }

    public override void OnExit(Bowling game)
    {

    }

    public override void OnUpdate(Bowling game)
    {
        Lane lane = GameObject.Find("lane_01").GetComponent<Lane>();

        if (!ballDone)
        {
            // The ball stops rolling once it is past the pins (Ball.Update); a rolled-back ball just stops
            if (ballBody.velocity.magnitude > stoppedSpeed)
            {
                // Every update above the threshold pushes the deadline back. For example, a ball
                // that drops to 0.05 or below at t = 3.0 counts as done once Time.time passes 4.0.
                stoppedTimer = Time.time + stoppedSeconds;
            }

            if (!bowlingBall.IsRolling() || (Time.time > stoppedTimer) || (Time.time > timer))
            {
                ballDone = true;
                // timer is reused here as the settle deadline.
                timer = Time.time + maxSettleSeconds;
            }
        }
        else if (ArePinsSettled(lane) || (Time.time > timer))
        {
            // A split on the first ball of the frame
            if (game.GetCurrentThrow() == Bowling.THROW_NUMBER.FIRST_THROW)
            {
                // A scratch one-player Scoresheet holds this throw alone, so the split test sees
                // only the current count of downed pins and their status.
                Scoresheet throwSheet = new Scoresheet(1);
                throwSheet.AddThrow(0, lane.GetNumPinsDown(), lane.GetPinStatus(), false);
                if (throwSheet.IsSplit(0, 0))
                {
                    EventManager.TriggerEvent(EventManager.EventID.SPLIT_THROWN, game.CurrentPlayerIdx);
                }
            }

            game.SetState(game.statePinsFalling);
        }
    }

    private Boolean ArePinsSettled(Lane lane)
    {
        foreach (Pin pin in lane.GetPins())
        {
            // Pins no longer in play are skipped, however fast they are moving.
            if (pin.InPlay && (pin.GetComponent<Rigidbody>().velocity.magnitude > settledSpeed))
            {
                return false;
            }
        }
        return true;
    }

    public override String GetStateName()
    {
        return "StateBallRolling";
    }
}
