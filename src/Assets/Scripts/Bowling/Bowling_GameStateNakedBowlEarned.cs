/*
 * On enter, the state decides whether the current player earns the naked-bowl graphic. That needs
 * the adult-game adjustable set to 1, no family mode and no attract game, and at least the
 * adjustable number of consecutive strikes. When earned, the graphic is activated for the player
 * and the audit counter rises; otherwise isShowing stays false and the first update passes
 * straight to the game's next state.
 */
using System;
using UnityEngine;

// The player has earned a naked bowl with strikes in a row (adult game only); shown before the fly-in
public class GameStateNakedBowlEarned : FSMState<Bowling>
{
    private ScreenGraphic screenGraphic;
    private VirtualIOController controller;
    private Boolean isShowing;

    public GameStateNakedBowlEarned()
    {
        InputManager inputManager = (InputManager)GameObject.Find("InputManager").GetComponent("InputManager");
        controller = inputManager.GetController();
    }

    public override void OnEnter(Bowling game)
    {
        isShowing = false;

        if ((Adjustables.adultGameOn == 1) && !Settings.Instance.FamilyMode && !Settings.Instance.IsAttractGame() &&
            (game.CurrentPlayer.GetConsecutiveStrikes() >= Adjustables.numConsecutiveStrikesForNudeBowl))
        {
            GameObject screenGraphicObject = GameObject.Find("ScreenGraphicCanvas");
            screenGraphic = screenGraphicObject.transform.Find("NakedBowlEarned").GetComponent<ScreenGraphic>();
            screenGraphic.Activate(game.CurrentPlayer);
            controller.Clear();
            isShowing = true;

            Audits.nudeBowlFrames++;
        }
    }

    public override void OnExit(Bowling game)
    {
        controller.Clear();
    }

    public override void OnUpdate(Bowling game)
    {
        // Checking !isShowing first keeps screenGraphic from being used when it was never looked
        // up; while showing, the state waits for the graphic to stop or for a select press.
        if (!isShowing || !screenGraphic.IsPlaying() || controller.IsActionSet(VirtualIOController.GameActions.SELECT_BUTTON))
        {
            if (isShowing)
            {
                screenGraphic.DeActivate();
            }
            game.SetState(game.GetNextState());
        }
    }

    public override String GetStateName()
    {
        return "StateNakedBowlEarned";
    }
}
