/*
 * Announces the next player, except in attract games, then waits 1.5 seconds of game time before
 * moving on to preparing the throw. The deadline is stored as an absolute Time.time value when the
 * state is entered.
 */
using System;
using UnityEngine;

// The next player is up (Bowling.UpdateToNextPlayer has stood him up): announce him, then prepare his throw
public class GameStateNextUp : FSMState<Bowling>
{
    private const Single nextUpSeconds = 1.5f;

    private Single timer;

    public GameStateNextUp()
    {

    }

    public override void OnEnter(Bowling game)
    {
        if (!Settings.Instance.IsAttractGame())
        {
            Announcer announcer = GameObject.Find("Announcer").GetComponent<Announcer>();
            announcer.NextUp();
        }

        timer = Time.time + nextUpSeconds;
    }

    public override void OnExit(Bowling game)
    {

    }

    public override void OnUpdate(Bowling game)
    {
        if (Time.time > timer)
        {
            game.SetState(game.statePrepForThrow);
        }
    }

    public override String GetStateName()
    {
        return "StateNextUp";
    }
}
