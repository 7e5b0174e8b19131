using System;
using UnityEngine;

// A player has bowled his last frame: his end-of-game screen, then his initials if he made the high scores
public class GameStateEndOfGameScreen : FSMState<Bowling>
{
    private const Single screenTimeLimit = 10.0f;

    private EndOfGameScreen endOfGameScreen;

    public GameStateEndOfGameScreen()
    {
        GameObject screensObject = GameObject.Find("GameScreensCanvas");
        endOfGameScreen = screensObject.transform.Find("EndOfGameScreen").GetComponent<EndOfGameScreen>();
    }

    public override void OnEnter(Bowling game)
    {
        AmbientManager ambientManager = GameObject.Find("GameManager").GetComponent<AmbientManager>();
        ambientManager.StopBowlingAmbient();

        // Tickets for the game's score
        Int32 score = game.CurrentPlayer.GetScore();
        Int32 tickets;
        if (score == 300)
        {
            tickets = Adjustables.ticketsPer300Game;
        }
        else if (score >= 250)
        {
            tickets = Adjustables.ticketsPer250Game;
        }
        else if (score >= 200)
        {
            tickets = Adjustables.ticketsPer200Game;
        }
        else if (score >= 100)
        {
            tickets = Adjustables.ticketsPer100Game;
        }
        else
        {
            tickets = Adjustables.ticketsPerUnder100Game;
        }

        // Mercy Ticket: a player who has won no ticket in the game gets one
        if (tickets == 0 && Adjustables.mercyTicket == 1 && game.CurrentPlayer.GetNumTicketsWon() == 0)
        {
            tickets = 1;
        }
        game.PlayerTickets(game.CurrentPlayerIdx, tickets);

        endOfGameScreen.Activate(game, screenTimeLimit);
    }

    public override void OnExit(Bowling game)
    {
        endOfGameScreen.DeActivate();
    }

    public override void OnUpdate(Bowling game)
    {
        if (!endOfGameScreen.IsActive())
        {
            if (!Settings.Instance.IsTournament && game.HasHighScore(game.CurrentPlayer))
            {
                game.SetState(game.stateEnterInitials);
            }
            else
            {
                PlayersGameOver(game);
            }
        }
    }

    // Once a player's game is over (and his high score shown): the next player bowls his last frame,
    // or, when all have, the game ends, with the bowler's celebration first if he has won it
    public static void PlayersGameOver(Bowling game)
    {
        if (game.IsEndOfGame())
        {
            FSMState<Bowling> endState;
            if (Settings.Instance.IsTournament)
            {
                endState = game.stateTournamentGameOverScreen;
            }
            else if (game.NumPlayers > 1)
            {
                endState = game.stateGameWinner;
            }
            else
            {
                endState = game.statePlayAgain;
            }

            if (game.GetLeader() == game.CurrentPlayer)
            {
                game.SetNextState(endState);
                game.SetState(game.stateBowlerCelebrate);
            }
            else
            {
                game.SetState(endState);
            }
        }
        else
        {
            game.UpdateToNextPlayer();
            game.SetState(game.stateNextUp);
        }
    }

    public override String GetStateName()
    {
        return "StateEndOfGameScreen";
    }
}
