/*
 * Shows the high-score table positioned at the current player's rank. The state leaves when the
 * screen finishes or select is pressed: to the Club 300 screen after a score of 300, and otherwise
 * through GameStateEndOfGameScreen.PlayersGameOver. The controller is cleared on both enter and
 * exit, so a select press from before or during this screen does not carry into the next state.
 */
using System;
using UnityEngine;

// Shows the high-score table at the player's new entry, highlighted
public class GameStateHighScores : FSMState<Bowling>
{
    private HighScoresScreen highScoresScreen;
    private VirtualIOController controller;

    public GameStateHighScores()
    {
        GameObject screensObject = GameObject.Find("GameScreensCanvas");
        highScoresScreen = screensObject.transform.Find("HighScoresScreen").GetComponent<HighScoresScreen>();

        InputManager inputManager = (InputManager)GameObject.Find("InputManager").GetComponent("InputManager");
        controller = inputManager.GetController();
    }

    public override void OnEnter(Bowling game)
    {
        // Any negative rank, such as a score that missed the table, is clamped to 0, the top row;
        // for example -1 becomes 0.
        Int32 rank = Math.Max(game.CurrentPlayer.HighScoreRank, 0);

        highScoresScreen.gameObject.SetActive(true);
        highScoresScreen.Activate(false, rank);
        controller.Clear();
    }

    public override void OnExit(Bowling game)
    {
        highScoresScreen.DeActivate();
        highScoresScreen.gameObject.SetActive(false);
        controller.Clear();
    }

    public override void OnUpdate(Bowling game)
    {
        if (highScoresScreen.IsDone() || controller.IsActionSet(VirtualIOController.GameActions.SELECT_BUTTON))
        {
            if (game.CurrentPlayer.GetScore() == 300)
            {
                game.SetState(game.stateClub300Screen);
            }
            else
            {
                GameStateEndOfGameScreen.PlayersGameOver(game);
            }
        }
    }

    public override String GetStateName()
    {
        return "StateHighScores";
    }
}
