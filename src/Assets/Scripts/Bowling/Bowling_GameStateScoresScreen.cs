/*
 * Shows the scores screen, passing it a nine-second active time, and plays the end-game music for
 * finished games or the standard music otherwise. When the screen reports inactive, the state goes
 * to the money screen if credits are owed outside home mode. Otherwise it goes to whatever was
 * queued with SetNextState, such as stateNextUp, stateBeerFrame or statePlayAgain.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStateScoresScreen : FSMState<Bowling>
{
    private const Single ActiveTime = 9.0f;

    private ScoresScreen scoresScreen;
    
    public GameStateScoresScreen()
    {
        GameObject screensObject = GameObject.Find("GameScreensCanvas");
        scoresScreen = screensObject.transform.Find("ScoresScreen").GetComponent<ScoresScreen>();
    }

    public override void OnEnter(Bowling game)
    {
        scoresScreen.Activate(game, ActiveTime);

        MusicManager musicManager = GameObject.Find("MusicManager").GetComponent<MusicManager>();
        // The music is stopped before the new clip is chosen, so the clip always restarts on
        // entry.
        musicManager.Stop();
        if (game.IsEndOfGame())
        {
            musicManager.PlayMusic(MusicManager.Clips.MUSIC2, 0.8f);
        }
        else
        {
            musicManager.PlayMusic(MusicManager.Clips.MUSIC1, 0.8f);
        }
    }

    public override void OnExit(Bowling game)
    {
        // The music is faded only mid-game; at the end of the game it is left playing on exit.
        if (!game.IsEndOfGame())
        {
            MusicManager musicManager = GameObject.Find("MusicManager").GetComponent<MusicManager>();
            musicManager.FadeOut(0.5f);
        }
        scoresScreen.DeActivate();
    }

    public override void OnUpdate(Bowling game)
    {
        if (!scoresScreen.IsActive())
        {
            if (!HardwareSettings.IsHomeMode() && (game.CalcMoneyDue() > 0))
            {
                // The money screen takes priority, and the queued next state is not consumed here.
                game.SetState(game.stateMoneyScreen);
            }
            else
            {
                game.SetState(game.GetNextState());
            }
        }
    }

    public override String GetStateName()
    {
        return "StateScoresScreen";
    }
}
