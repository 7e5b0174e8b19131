/*
 * Reports the finished game to TournamentManager on entry and shows the won-game screen for ten
 * seconds with music. When it goes inactive, the game ends. If the tournament is over, the
 * champion graphic plays through the screen graphic state with the bracket queued after it.
 * Otherwise the tournament advances to the next game and shows the bracket.
 */
using System;
using UnityEngine;

public class GameStateTournEndGameScreen : FSMState<Bowling>
{
    private TournWonGameScreen wonGameScreen;

    public GameStateTournEndGameScreen()
    {
        GameObject tournamentCanvas = GameObject.Find("TournamentCanvas");
        wonGameScreen = tournamentCanvas.transform.Find("TournWonGameScreen").GetComponent<TournWonGameScreen>();
    }

    public override void OnEnter(Bowling game)
    {
        TournamentManager.Instance.GameCompleted(game);

        wonGameScreen.Activate(game, 10.0f);
        
        MusicManager musicManager = GameObject.Find("MusicManager").GetComponent<MusicManager>();
        musicManager.PlayMusic(MusicManager.Clips.MUSIC2, 0.8f);
    }

    public override void OnExit(Bowling game)
    {
    }

    public override void OnUpdate(Bowling game)
    {
        if (!wonGameScreen.IsActive())
        {
            wonGameScreen.DeActivate();
            game.EndOfGame();

            if (TournamentManager.Instance.IsTournamentOver())
            {
                // The graphic id is set before SetState so the screen graphic state reads
                // TOURN_CHAMP on entry. Its exit then goes to the bracket, which sees the
                // tournament is over and saves the results.
                game.stateScreenGraphic.SetData((int)Settings.Graphics.TOURN_CHAMP);
                game.SetNextState(game.stateTournamentBracket);
                game.SetState(game.stateScreenGraphic);
            }
            else
            {
                TournamentManager.Instance.AdvanceToNextGame();
                game.SetState(game.stateTournamentBracket);
            }
        }
    }

    public override String GetStateName()
    {
        return "StateTournEndGameScreen";
    }
}
