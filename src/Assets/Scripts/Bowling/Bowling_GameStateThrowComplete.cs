/*
 * Decides what follows a throw. If the frame is unfinished, it advances the throw and returns to
 * prep. An attract game pauses one second after a finished frame and then loads "Attract". A
 * finished game goes to the end-of-game screen. Otherwise the state awards any naked bowl, moves
 * to the next player, and advances the frame either each time (one player) or once every player
 * has bowled it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStateThrowComplete : FSMState<Bowling>
{
    private const Single PauseSeconds = 1.0f;
    /// <summary>
    /// Set only in the attract branch; OnUpdate loads "Attract" once the one-second timer passes.
    /// </summary>
    private Boolean pauseForAttract;
    private Single timer;

    public GameStateThrowComplete()
    {

    }

    public override void OnEnter(Bowling game)
    {
        if (game.CurrentPlayer.HasFinishedFrame(game.CurrentFrame, game.IsLastFrame()))
        {
            if (Settings.Instance.IsAttractGame())
            {
                timer = Time.time + PauseSeconds;
                pauseForAttract = true;
            }
            else if (game.CurrentPlayer.HasFinishedGame(game.CurrentFrame, game.IsLastFrame()))
            {
                game.SetState(game.stateEndOfGameScreen);
            }
            else
            {
                // The flag is stored on the bowler who just finished, before switching players, so
                // it is read at that bowler's next prep. For example, a threshold of 3 with 4
                // strikes in a row qualifies.
                game.CurrentPlayer.SetEarnedNakedBowl(Adjustables.adultGameOn == 1 && !Settings.Instance.FamilyMode &&
                    game.CurrentPlayer.GetConsecutiveStrikes() >= Adjustables.numConsecutiveStrikesForNudeBowl);
                game.UpdateToNextPlayer();

                if (game.NumPlayers == 1)
                {
                    // With one player, each finished frame advances the frame directly.
                    game.UpdateToNextFrame();
                    if (!HardwareSettings.IsHomeMode() && (game.CalcMoneyDue() > 0))
                    {
                        game.SetNextState(game.statePrepForThrow);
                        // Money owed is collected first, with throw prep queued to follow.
                        game.SetState(game.stateMoneyScreen);
                    }
                    else
                    {
                        game.SetState(game.statePrepForThrow);
                    }
                }
                else
                {
                    if (game.IsEndOfFrame())
                    {
                        // This is checked after UpdateToNextPlayer, so the frame advances only
                        // once every player has bowled it.
                        game.UpdateToNextFrame();
                        game.SetState(game.stateScoresScreen);
                        // The check uses the new frame index; finishing index 3 for all players
                        // leads to the beer frame at index 4.
                        if (game.CurrentFrame == 4 && !Settings.Instance.FamilyMode)
                        {
                            game.SetNextState(game.stateBeerFrame);
                        }
                        else
                        {
                            game.SetNextState(game.stateNextUp);
                        }
                    }
                    else
                    {
                        game.SetState(game.stateNextUp);
                    }
                }
            }

            TimeManager timeManager = GameObject.Find("GameManager").GetComponent<TimeManager>();
            // This check runs after any of the switches above, on every finished frame, including
            // attract games and the end of the game.
            if (timeManager.IsTimeOut())
            {
                UIManager ui = GameObject.Find("GameManager").GetComponent<UIManager>();
                ui.ResetHUDOffScreen();
            }
        }
        else
        {
            game.CurrentPlayer.NextThrow();
            game.SetState(game.statePrepForThrow);
        }
    }

    public override void OnExit(Bowling game)
    {
    }

    public override void OnUpdate(Bowling game)
    {
        if (pauseForAttract && (Time.time > timer))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Attract");
        }
    }

    public override String GetStateName()
    {
        return "StateThrowComplete";
    }
}
