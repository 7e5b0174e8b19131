/*
 * Runs before each tournament game: hides the scores screen, then shows the final-game screen or
 * the next-game screen for ten seconds. When that screen is inactive, it goes to the start-game
 * state, which sets up a fresh game.
 */
using System;
using UnityEngine;

public class GameStateTournNextGame : FSMState<Bowling>
{
    private TournamentNextGameScreen nextGameScreen;

    public GameStateTournNextGame()
    {
    }

    public override void OnEnter(Bowling game)
    {
        GameObject tournamentCanvas = GameObject.Find("TournamentCanvas");

        GameObject scoreScreen = GameObject.Find("GameScreensCanvas").transform.Find("ScoresScreen").gameObject;
        scoreScreen.SetActive(false);

        // The final-game screen shows when the current round equals the number of rounds, for
        // example round 3 of 3; otherwise the regular next-game screen shows.
        if (TournamentManager.Instance.GetCurrentRound() == TournamentManager.Instance.GetNumberOfRounds())
        {
            nextGameScreen = tournamentCanvas.transform.Find("TournFinalGameScreen").GetComponent<TournamentNextGameScreen>();
        }
        else
        {
            nextGameScreen = tournamentCanvas.transform.Find("NextGameScreen").GetComponent<TournamentNextGameScreen>();
        }

        nextGameScreen.Activate(game, 10.0f);
    }

    public override void OnExit(Bowling game)
    {
    }

    public override void OnUpdate(Bowling game)
    {
        if (!nextGameScreen.IsActive())
        {
            nextGameScreen.DeActivate();
            game.SetState(game.stateStartGame);
        }
    }

    public override String GetStateName()
    {
        return "StateTournNextGame";
    }
}
