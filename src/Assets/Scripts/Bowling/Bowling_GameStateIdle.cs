using System;
using UnityEngine;

// The state the game is configured with: waits for the scene to be set up, then starts the game
public class GameStateIdle : FSMState<Bowling>
{
    public GameStateIdle()
    {

    }

    public override void OnEnter(Bowling game)
    {

    }

    public override void OnExit(Bowling game)
    {

    }

    public override void OnUpdate(Bowling game)
    {
        // The first update comes after every object of the scene has been started
        if (Settings.Instance.IsAttractGame())
        {
            // The attract game bowls by itself
            GameObject startScene = GameObject.Find("StartScene");
            if (startScene != null)
            {
                AIPlayer aiPlayer = startScene.GetComponent<AIPlayer>();
                if (aiPlayer != null)
                {
                    aiPlayer.Activate();
                }
            }
        }

        // A tournament shows its bracket and the next game before each game starts
        if (Settings.Instance.IsTournament && !Settings.Instance.IsAttractGame())
        {
            game.SetState(game.stateTournamentBracket);
        }
        else
        {
            game.SetState(game.stateStartGame);
        }
    }

    public override String GetStateName()
    {
        return "StateIdle";
    }
}
