/*
 * Shows the game-won graphic for the leader, clearing input on entry and exit and stopping the
 * ambient sound. When the animation ends or SELECT is pressed, it moves to the scores screen with
 * play-again queued after it.
 */
using System;
using UnityEngine;

public class GameStateWinnerScreen : FSMState<Bowling>
{
    private ScreenGraphic screenGraphic;

    private VirtualIOController controller;

    public GameStateWinnerScreen()
    {
        // Get the controller
        InputManager inputManager = (InputManager)GameObject.Find("InputManager").GetComponent("InputManager");
        controller = inputManager.GetController();
    }

    public override void OnEnter(Bowling game)
    {
        GameObject screenGraphicObject = GameObject.Find("ScreenGraphicCanvas");
        screenGraphic = screenGraphicObject.transform.Find("GameWonGraphic").GetComponent<ScreenGraphic>();
        Player leader = game.GetLeader();

        screenGraphic.Activate(leader);
        // Input is cleared so an earlier press cannot skip the graphic on its first update.
        controller.Clear();

        AmbientManager ambientManager = GameObject.Find("GameManager").GetComponent<AmbientManager>();
        ambientManager.StopBowlingAmbient();
    }

    public override void OnExit(Bowling game)
    {
        controller.Clear();
    }

    public override void OnUpdate(Bowling game)
    {
        if (!screenGraphic.IsPlaying() || controller.IsActionSet(VirtualIOController.GameActions.SELECT_BUTTON))
        {
            screenGraphic.DeActivate();
            game.SetState(game.stateScoresScreen);
            // Queuing after SetState is still in time, because the scores screen state reads
            // GetNextState only in OnUpdate, not in OnEnter.
            game.SetNextState(game.statePlayAgain);
        }
    }

    public override String GetStateName()
    {
        return "StateWinnerScreen";
    }
}
