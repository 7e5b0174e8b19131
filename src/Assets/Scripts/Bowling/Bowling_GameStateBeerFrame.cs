using System;
using UnityEngine;

// The beer frame (the fifth frame of a game of several players) is announced before its first player is up
public class GameStateBeerFrame : FSMState<Bowling>
{
    private BeerFrameScreen beerFrameScreen;

    public GameStateBeerFrame()
    {
        GameObject screensObject = GameObject.Find("GameScreensCanvas");
        beerFrameScreen = screensObject.transform.Find("BeerFrameScreen").GetComponent<BeerFrameScreen>();
    }

    public override void OnEnter(Bowling game)
    {
        beerFrameScreen.Activate(game.CurrentPlayer.GetBowlerData().CharacterName);
    }

    public override void OnExit(Bowling game)
    {
        beerFrameScreen.DeActivate();
    }

    public override void OnUpdate(Bowling game)
    {
        if (beerFrameScreen.IsDone())
        {
            game.SetState(game.stateNextUp);
        }
    }

    public override String GetStateName()
    {
        return "StateBeerFrame";
    }
}
