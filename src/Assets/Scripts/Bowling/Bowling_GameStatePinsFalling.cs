/*
 * Gives the pins a fixed two-second window to fall, then stops the replay recording and hands
 * control to the pin setter state.
 */
using System;
using UnityEngine;

public class GameStatePinsFalling : FSMState<Bowling>
{
    private const Single maxTimeForPinsToFall = 2.0f;
    private Single gameTimer;

    public GameStatePinsFalling()
    {

    }

    public override void OnEnter(Bowling game)
    {
        // The deadline is an absolute Time.time: entering at 30.5 s leaves on the first update
        // after 32.5 s.
        gameTimer = Time.time + maxTimeForPinsToFall;
    }

    public override void OnExit(Bowling game)
    {

    }

    public override void OnUpdate(Bowling game)
    {
        if (Time.time > gameTimer)
        {
            ReplayManager replayManager = GameObject.Find("ReplayManager").GetComponent<ReplayManager>(); 
            replayManager.StopRecording();

            game.SetState(game.statePinSetter);
        }
    }

    public override String GetStateName()
    {
        return "StatePinsFalling";
    }
}
