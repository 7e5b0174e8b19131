/*
 * Plays one full-screen graphic, chosen by the integer id set through SetData before entry. It
 * then goes to the queued next state when the animation ends or SELECT is pressed. The pin setter
 * uses it for strike, spare and transition graphics. The tournament end screen uses it for the
 * champion graphic.
 */
using System;
using UnityEngine;

public class GameStateScreenGraphic : FSMState<Bowling>
{
    /// <summary>
    /// Looked up anew on each entry among the children of "ScreenGraphicCanvas".
    /// </summary>
    private ScreenGraphic screenGraphic;

    // Get the controller
    private VirtualIOController controller;

    public GameStateScreenGraphic()
    {
        // Get the controller
        InputManager inputManager = (InputManager)GameObject.Find("InputManager").GetComponent("InputManager");
        controller = inputManager.GetController();
    }

    public override void OnEnter(Bowling game)
    {
        GameObject screenGraphicObject = GameObject.Find("ScreenGraphicCanvas");

        // Each Settings.Graphics value maps to one named child. A value with no case leaves the
        // field as it was.
        switch((Settings.Graphics)stateData)
        {
            case Settings.Graphics.STRIKE:
                screenGraphic = screenGraphicObject.transform.Find("StrikeGraphic").GetComponent<ScreenGraphic>();
                break;
            case Settings.Graphics.SPARE:
                screenGraphic = screenGraphicObject.transform.Find("SpareGraphic2").GetComponent<ScreenGraphic>();
                break;
            case Settings.Graphics.TRANSITION:
                screenGraphic = screenGraphicObject.transform.Find("ScreenTransition").GetComponent<ScreenGraphic>();
                break;
            case Settings.Graphics.TURKEY:
                screenGraphic = screenGraphicObject.transform.Find("TurkeyGraphic").GetComponent<ScreenGraphic>();
                break;
            case Settings.Graphics.TOURN_CHAMP:
                screenGraphic = screenGraphicObject.transform.Find("TournamentChampion").GetComponent<ScreenGraphic>();
                break;
            case Settings.Graphics.BEER_FRAME_STRIKE:
                screenGraphic = screenGraphicObject.transform.Find("BeerFrameStrike").GetComponent<ScreenGraphic>();
                break;
            case Settings.Graphics.RED_PIN_STRIKE:
                screenGraphic = screenGraphicObject.transform.Find("RedPinStrike").GetComponent<ScreenGraphic>();
                break;
            default:
                break;
        }

        // The tournament champion graphic shows the game's leader; every other graphic shows the
        // current player.
        screenGraphic.Activate(((Settings.Graphics)stateData == Settings.Graphics.TOURN_CHAMP) ? game.GetLeader() : game.CurrentPlayer);
        
        // Input is cleared on entry so an earlier press cannot skip the graphic at once. It is
        // cleared again on exit so the skipping press does not carry into the next state.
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
            // The next state must have been queued before entry, as the pin setter and tournament
            // states do.
            game.SetState(game.GetNextState());
        }
    }

    public override String GetStateName()
    {
        return "StateScreenGraphic";
    }
}
