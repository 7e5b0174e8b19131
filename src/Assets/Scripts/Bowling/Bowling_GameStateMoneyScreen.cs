/*
 * On enter, the continue-payment screen is activated for this game and the bowling ambient sound
 * is stopped. Each update then waits for the screen to deactivate itself. The money still due at
 * that moment decides the outcome: nothing due charges the cost, counts the continue in the audits
 * and resumes with the game's next state, while anything still due fades the music and loads the
 * Attract scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// A three-frame game asks for more money (Bowling.CalcMoneyDue); paying continues the game, the countdown ends it
public class GameStateMoneyScreen : FSMState<Bowling>
{
    private ContinueGameMoneyScreen moneyScreen;

    public GameStateMoneyScreen()
    {
        GameObject screensObject = GameObject.Find("GameScreensCanvas");
        moneyScreen = screensObject.transform.Find("ContinueGameMoneyScreen").GetComponent<ContinueGameMoneyScreen>();
    }

    public override void OnEnter(Bowling game)
    {
        moneyScreen.Activate(game);

        AmbientManager ambientManager = GameObject.Find("GameManager").GetComponent<AmbientManager>();
        ambientManager.StopBowlingAmbient();
    }

    public override void OnExit(Bowling game)
    {
        moneyScreen.DeActivate();
    }

    public override void OnUpdate(Bowling game)
    {
        if (!moneyScreen.IsActive())
        {
            CoinManager coinManager = GameObject.Find("AppManager").GetComponent<CoinManager>();
            // Zero or less due means enough was paid. The audits add one continue per player,
            // going to one counter when the current frame is 3 and to the other otherwise; for
            // example, two players at frame 3 add 2 to the first counter.
            if (coinManager.GetMoneyDue() <= 0)
            {
                // Charge for the next frames
                VeltaVoIO.UseCash(0, (uint)coinManager.GetCost());
                if (game.CurrentFrame == 3)
                {
                    Audits.threeFrameGames1Continue += (ulong)game.NumPlayers;
                }
                else
                {
                    Audits.threeFrameGames2Continue += (ulong)game.NumPlayers;
                }
                Audits.Save();

                game.SetState(game.GetNextState());
            }
            else
            {
                MusicManager musicManager = GameObject.Find("MusicManager").GetComponent<MusicManager>();
                musicManager.FadeOut(0.5f);

                UnityEngine.SceneManagement.SceneManager.LoadScene("Attract");
            }
        }
    }

    public override String GetStateName()
    {
        return "StateMoneyScreen";
    }
}
