/*
 * Ends the game and shows the play-again screen for up to ten seconds. It then loads the "Menus"
 * scene if the player chose to play again, or "Attract" otherwise. Music starts on entry only for
 * one-player games, and any music fades out on leaving.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStatePlayAgain : FSMState<Bowling>
{
    private const Single screenTimeLimit = 10.0f;

    private PlayAgainScreen playAgainScreen;
    private Single timer;

    public GameStatePlayAgain()
    {
        GameObject screensObject = GameObject.Find("GameScreensCanvas");
        playAgainScreen = screensObject.transform.Find("PlayAgainScreen").GetComponent<PlayAgainScreen>();
    }

    public override void OnEnter(Bowling game)
    {
        game.EndOfGame();

        // This is an absolute deadline, screenTimeLimit seconds after entry.
        timer = Time.time + screenTimeLimit;
        playAgainScreen.Activate();

        if (game.NumPlayers == 1)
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
        // The state leaves when the time limit passes or when the screen has deactivated itself.
        // The player's choice is read before DeActivate is called.
        if ((Time.time > timer) || !playAgainScreen.IsActive())
        {
            Boolean playingAgain = playAgainScreen.IsPlayingAgain();
            playAgainScreen.DeActivate();

            MusicManager musicManager = GameObject.Find("MusicManager").GetComponent<MusicManager>();
            musicManager.FadeOut(0.5f);

            if (playingAgain)
            {
                // LoadScene replaces the current scene, so this state machine does not continue
                // past here.
                UnityEngine.SceneManagement.SceneManager.LoadScene("Menus");
            }
            else
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene("Attract");
            }
        }
    }

    public override String GetStateName()
    {
        return "StatePlayAgain";
    }
}
