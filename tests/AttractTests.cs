/*
 * Runs the attract loop frame by frame and checks the order of its modes, the demo game the AI
 * bowls, the exits to Menus and Adjustables, the money overlay, and the high-score and Club 300
 * screens. Seed fixes the adjustables that decide which modes appear, fills HighScoresManager and
 * writes the tournament bracket files. It then reloads Attract so that the loop starts over from
 * its first mode. Walk and Rows read the live scene through GameObject.Find, so they only work
 * while the named objects exist.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AttractTests : HostTest
{
    static AttractMode Mode()
    {
        return GameObject.Find("AttractManager").GetComponent<AttractManager>().GetCurrentMode();
    }

    static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    // The modes shown, one entry each time the shown mode changes, until the scene changes or the time is up.
    List<string> Walk(float seconds)
    {
        List<string> shown = new List<string>();
        // Time advances by Engine.FrameTime for each frame, so the limit counts frames, and the
        // loop also stops as soon as the scene leaves Attract.
        for (float t = 0; t < seconds && Scene() == "Attract"; t += Engine.FrameTime)
        {
            AttractMode mode = Mode();
            // An entry is the state name without its AttractState prefix plus the resource file,
            // so two static screens with different backgrounds count as different entries, e.g.
            // "StaticScreen Backgrounds/AttractScreenLegal".
            string name = mode.State.GetStateName().Replace("AttractState", "") + " " + mode.ResourceFileName;
            // Runs of the same entry are collapsed, but a mode that comes back later is listed
            // again.
            if (shown.Count == 0 || shown[shown.Count - 1] != name)
            {
                shown.Add(name);
            }
            host.Frame();
        }
        return shown;
    }

    // The row texts of a high-score screen, a row a line.
    static List<string> Rows(string screen)
    {
        List<string> rows = new List<string>();
        // Enumerating a Transform gives its direct children, so each child of ScrollingPanel is
        // one row; the row's texts are joined with spaces and trimmed.
        foreach (Transform row in GameObject.Find("AttractModeCanvas/" + screen + "/ScrollingPanel").transform)
        {
            string line = "";
            foreach (Text text in row.gameObject.GetComponentsInChildren<Text>())
            {
                line += text.text + " ";
            }
            rows.Add(line.Trim());
        }
        return rows;
    }

    static void SaveBracket(int numPlayers)
    {
        // Writes the player count, then each round from the full field down to one: for 4 players
        // that is 4, 2 and 1 entries, 7 in all, with scores rising from 100 within each round.
        using (BinaryWriter writer = new BinaryWriter(File.Create("TournamentResults" + numPlayers)))
        {
            writer.Write(numPlayers);
            for (int n = numPlayers; n >= 1; n /= 2)
            {
                for (int i = 0; i < n; i++)
                {
                    new HighScoreEntry("P" + i, 100 + i, "Peter").WriteToFile(writer);
                }
            }
        }
    }

    void Seed()
    {
        Adjustables.freePlayOn = 0;
        Adjustables.swipeCardOn = 0;
        Adjustables.printerEnabled = 0;
        Adjustables.proMode = 1;
        Adjustables.startFrame = 1;
        Adjustables.redPinGame = 1;
        Adjustables.dispenseTickets = 1;
        Adjustables.ticketsPerStrike = 2;
        // Both tables are emptied first so that the expected lists are exact: BBB 210 above AAA
        // 150, and CCC alone in Club 300.
        HighScoresManager.Instance.ClearHighScores();
        HighScoresManager.Instance.Clear300HighScores();
        HighScoresManager.Instance.AddHighScore("AAA", 150, "Lois");
        HighScoresManager.Instance.AddHighScore("BBB", 210, "Peter");
        HighScoresManager.Instance.Add300Score("CCC", "Brian");
        SaveBracket(4);
        SaveBracket(8);
        // Reloaded after the files and settings are in place, so that the modes start over with
        // them; the frame that follows lets the new scene run once.
        SceneManager.LoadScene("Attract");
        host.Frame();
    }

    // Left alone, Attract reaches its demo game, the AI bowls its frame and Attract goes on by itself.
    [Fact]
    public void LeftAloneAttractWalksItsModesBowlsItsDemoGameAndGoesOnAfterIt()
    {
        Seed();
        AIPlayer ai = GameObject.Find("StartScene").GetComponent<AIPlayer>();

        // TournamentResults 4 here reads the bracket saved for four players; the demo game follows
        // the Bowl mode.
        Assert.Equal(new[] { "StaticScreen Backgrounds/AttractScreenChooseEight", "Tickets ", "Printout ", "Movie ", "HighScores ", "Club300 ",
            "TournamentResults 4", "StaticScreen Backgrounds/AttractScreenRealPhysics", "Bowl " }, Walk(120));
        Assert.Equal("Game", Scene());
        Assert.True(Settings.Instance.IsAttractGame());

        Bowling game = GameObject.Find("GameManager").GetComponent<Bowling>();
        // Steps frames until the demo game hands back to Attract, for at most 60 seconds of frame
        // time.
        for (float t = 0; t < 60 && Scene() == "Game"; t += Engine.FrameTime)
        {
            host.Frame();
        }
        Assert.Equal("Attract", Scene());
        // The AI must have finished frame 0 of the demo game before Attract came back.
        Assert.True(game.CurrentPlayer.HasFinishedFrame(0, false));

        // Attract goes on after the demo game (the printouts pass in a frame: printer off).
        host.Frame();
        // The loop goes on from the printout mode, now shows the eight-player bracket, and wraps
        // back to the choose-eight screen it began with.
        Assert.Equal(new[] { "Printout ", "Movie VeltaVoMovie", "StaticScreen Backgrounds/AttractScreenBowlersEqual", "StaticScreen Backgrounds/AttractScreenLegal",
            "TournamentResults 8", "StaticScreen Backgrounds/FamilyGuyTitleScreen", "CostToPlay ", "StaticScreen Backgrounds/AttractScreenRedPin",
            "StaticScreen Backgrounds/AttractScreenChooseEight" }, Walk(55));
        Assert.False(Settings.Instance.IsAttractGame());
        Assert.False(ai.enabled);
    }

    /// <summary>
    /// Each command is given on the first attract screen of a fresh boot, and 0.1 s is expected to
    /// be enough for the scene change.
    /// </summary>
    [Theory]
    [InlineData("coin 1", "Menus")]
    [InlineData("press start", "Menus")]
    [InlineData("press adjustables", "Adjustables")]
    public void StartOrMoneyLeavesForMenusAndTheSwitchForAdjustables(string command, string scene)
    {
        host.Do(command);
        host.Wait(0.1f);
        Assert.Equal(scene, Scene());
    }

    [Fact]
    public void BackInAttractWithCreditsTheMoneyTextShowsTheAmount()
    {
        Adjustables.freePlayOn = 0;
        Adjustables.swipeCardOn = 0;
        host.Do("coin 1");
        SceneManager.LoadScene("Attract");
        host.Wait(0.1f);

        // The amount is the coin 1 value in dollars, so 25 cents shows $0.25.
        Assert.Contains("text AttractModeCanvas/MoneyInText: $" + (Adjustables.coin1 / 100m).ToString("0.00"), Host.Show());
        Assert.Contains("image AttractModeCanvas/OverlayMessageRight: MoneyIn", Host.Show());
    }

    [Fact]
    public void TheHighScoreAndClub300ScreensListWhatHighScoresManagerHolds()
    {
        Seed();
        // Steps frames with no frame limit until the high-scores mode is the current one.
        while (Mode().State.GetStateName() != "AttractStateHighScores")
        {
            host.Frame();
        }
        // Rows are ranked by score with the highest first and numbered from 1.
        Assert.Equal(new[] { "1. BBB 210", "2. AAA 150" }, Rows("HighScoresScreen"));

        while (Mode().State.GetStateName() != "AttractStateClub300")
        {
            host.Frame();
        }
        // A Club 300 row shows the initials and the date the entry was added in Seed, as
        // month/day/year.
        Assert.Equal(new[] { "CCC " + System.DateTime.Now.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture) }, Rows("Club300Screen"));
    }
}
