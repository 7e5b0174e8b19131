/*
 * Shows the entry screen on enter, hides it on exit and polls it each update; once it reports
 * done, play moves to preparing the first throw. The screen is found once, at construction, under
 * GameScreensCanvas.
 */
using System;
using UnityEngine;

// Plays a game clip before the first throw
public class GameStateEntryScreen : FSMState<Bowling>
{
    private EnterGameScreen enterGameScreen;

    public GameStateEntryScreen()
    {
        GameObject screensObject = GameObject.Find("GameScreensCanvas");
        enterGameScreen = screensObject.transform.Find("EnterGameScreen").GetComponent<EnterGameScreen>();
    }

    public override void OnEnter(Bowling game)
    {
        enterGameScreen.Activate();
    }

    public override void OnExit(Bowling game)
    {
        enterGameScreen.DeActivate();
    }

    public override void OnUpdate(Bowling game)
    {
        if (enterGameScreen.IsDone())
        {
            game.SetState(game.statePrepForThrow);
        }
    }

    public override String GetStateName()
    {
        return "StateEntryScreen";
    }
}
