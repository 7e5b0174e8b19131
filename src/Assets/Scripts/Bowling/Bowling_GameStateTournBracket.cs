/*
 * Shows the tournament bracket for a 4- or 8-player tournament for ten seconds. When it goes
 * inactive, it either saves the results and loads "Attract" if the tournament is over, or moves to
 * the tournament next-game state. Music starts unless this is an attract game.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStateTournBracket : FSMState<Bowling>
{
    private TournamentBracketScreen bracketScreen;

    public GameStateTournBracket()
    {
    }

    public override void OnEnter(Bowling game)
    {
        GameObject tournamentCanvas = GameObject.Find("TournamentCanvas");

        // The bracket screen is chosen by player count; only 4 and 8 have a bracket screen here.
        if (TournamentManager.Instance.GetNumPlayers() == 4)
        {
            bracketScreen = tournamentCanvas.transform.Find("TournamentBracket4").GetComponent<TournamentBracketScreen>();
        }
        else if (TournamentManager.Instance.GetNumPlayers() == 8)
        {
            bracketScreen = tournamentCanvas.transform.Find("TournamentBracket8").GetComponent<TournamentBracketScreen>();
        }

        bracketScreen.Activate(game, 10.0f);

        if (!Settings.Instance.IsAttractGame())
        {
            MusicManager musicManager = GameObject.Find("MusicManager").GetComponent<MusicManager>();
            musicManager.PlayMusic(MusicManager.Clips.MUSIC2, 0.8f);
        }
    }

    public override void OnExit(Bowling game)
    {
    }

    public override void OnUpdate(Bowling game)
    {
        if (!bracketScreen.IsActive())
        {
            if (TournamentManager.Instance.IsTournamentOver())
            {
                // Results are saved before the scene load replaces the current scene.
                TournamentManager.Instance.SaveTournamentResults();

                UnityEngine.SceneManagement.SceneManager.LoadScene("Attract");
            }
            else
            {
                bracketScreen.DeActivate();
                game.SetState(game.stateTournamentNextGame);
            }
        }
    }

    public override String GetStateName()
    {
        return "StateTournBracket";
    }
}
