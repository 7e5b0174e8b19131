/*
 * Each update polls the initials screen until it reports done. It then stores the initials on the
 * current player and submits the player's score and character name to the high-score table. A
 * score of 300 is also added to the Club 300 list, and the returned ranks are recorded in Settings
 * so that those rows show highlighted. The screen is looked up once, at construction, under the
 * GameScreensCanvas object, so that object must exist when the state is built; the state always
 * leaves for the high-scores state.
 */
using System;
using UnityEngine;

// A player who made the high scores enters his initials; the entry goes into the tables, highlighted
public class GameStateEnterInitials : FSMState<Bowling>
{
    private EnterInitialsScreen enterInitialsScreen;

    public GameStateEnterInitials()
    {
        GameObject screensObject = GameObject.Find("GameScreensCanvas");
        enterInitialsScreen = screensObject.transform.Find("EnterInitialsScreen").GetComponent<EnterInitialsScreen>();
    }

    public override void OnEnter(Bowling game)
    {
        enterInitialsScreen.Activate(game.CurrentPlayerIdx);
    }

    public override void OnExit(Bowling game)
    {
        enterInitialsScreen.DeActivate();
    }

    public override void OnUpdate(Bowling game)
    {
        if (enterInitialsScreen.IsDone())
        {
            Player player = game.CurrentPlayer;
            String initials = enterInitialsScreen.GetInitials();
            String characterName = player.GetBowlerData().CharacterName;
            player.Initials = initials;

            player.HighScoreRank = HighScoresManager.Instance.AddHighScore(initials, player.GetScore(), characterName);
            // InvalidRank comes back when the score fell outside the table's maximum size, and
            // then no row is highlighted.
            if (player.HighScoreRank != HighScores.InvalidRank)
            {
                Settings.Instance.AddHighScoreHighlight(player.HighScoreRank);
            }

            if (player.GetScore() == 300)
            {
                Settings.Instance.AddClub300Highlight(HighScoresManager.Instance.Add300Score(initials, characterName));
            }

            game.SetState(game.stateHighScores);
        }
    }

    public override String GetStateName()
    {
        return "StateEnterInitials";
    }
}
