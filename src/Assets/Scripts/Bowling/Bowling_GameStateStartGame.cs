/*
 * Starts a game entirely within OnEnter. It toggles the lane's "God" child by family mode, starts
 * the game, resets the scores screen for the player count and raises START_GAME, then leaves at
 * once. Attract and family games go straight to throw prep; other games go through the entry
 * screen first. The tournament next-game state also returns here for each new game.
 */
using System;
using UnityEngine;

public class GameStateStartGame : FSMState<Bowling>
{
    public GameStateStartGame()
    {

    }

    public override void OnEnter(Bowling game)
    {
        // Remove god for family
        Lane lane = GameObject.Find("lane_01").GetComponent<Lane>();
        GameObject godObject = lane.transform.Find("God").gameObject;
        if (Settings.Instance.FamilyMode)
        {
            // The child is switched off in family mode and back on otherwise, so a previous game's
            // setting does not carry over.
            godObject.SetActive(false);
        }
        else
        {
            godObject.SetActive(true);
        }

        game.StartGame();

        GameObject screensObject = GameObject.Find("GameScreensCanvas");
        ScoresScreen scoresScreen = screensObject.transform.Find("ScoresScreen").GetComponent<ScoresScreen>();
        scoresScreen.StartGame(game.NumPlayers);

        EventManager.TriggerEvent(EventManager.EventID.START_GAME, game.NumPlayers);

        if (Settings.Instance.IsAttractGame())
        {
            game.SetState(game.statePrepForThrow);
        }
        else
        {
            // High-score highlights are cleared only for real games, not attract games.
            Settings.Instance.ClearHighScoreHighlights();

            if (Settings.Instance.FamilyMode)
            {
                game.SetState(game.statePrepForThrow);
            }
            else
            {
                game.SetState(game.stateEntryScreen);
            }
        }
    }

    public override void OnExit(Bowling game)
    {

    }

    public override void OnUpdate(Bowling game)
    {
    }

    public override String GetStateName()
    {
        return "StateStartGame";
    }
}
