using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AIPlayerTests : HostTest
{
    // Powers the cabinet off and on again, now with (or without) an AIPlayer work file in its folder.
    Host PowerOnWith(string aiPlayerFile)
    {
        if (aiPlayerFile != null)
        {
            // Written before the new Host is created, into the work folder the test has switched
            // to, so the cabinet finds it when it powers on.
            File.WriteAllText("AIPlayer", aiPlayerFile);
        }
        // With this adjustable at 0, these tests expect the AI on only when the file says
        // Active=true.
        Adjustables.aiPlayer = 0;
        return new Host();
    }

    static bool AIOn()
    {
        return GameObject.Find("StartScene").GetComponent<AIPlayer>().enabled;
    }

    static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void WithTheFileSayingActiveTheCabinetLeftAloneGoesFromAttractThroughTheMenusIntoAGameAndBowls()
    {
        Host cabinet = PowerOnWith("[AIPlayer]\n; plays by itself\nActive=true\n");
        Adjustables.freePlayOn = 0;
        Adjustables.coin1 = 25;
        Adjustables.pricePerPlay = 100;
        Adjustables.threeFrameGame = 0;
        Adjustables.tournaments = 1;
        Adjustables.onePlayerGameOnly = 0;
        Adjustables.swipeCardOn = 0;
        Adjustables.timeoutsEnabled = 1;
        Audits.coinsAtBoot = 0;
        ulong plays = Audits.totalPlays, coins = Audits.coin1;

        // Attract must still be showing at 4.5 s, and the AI must have left it for the menus
        // within the next second.
        cabinet.Wait(4.5f);
        Assert.Equal("Attract", Scene());
        cabinet.Wait(1);
        Assert.Equal("Menus", Scene());

        // The AI draws its number of players next: seed the draw so that it walks the trackball down to four.
        int seed = 0;
        do
        {
            // Range(1, 5) on ints never returns 5, so it yields 1 to 4; the first seed whose first
            // draw is 4 is kept.
            Random.InitState(++seed);
        } while (Random.Range(1, 5) != 4);
        // Re-seeding replays that same first draw for the AI, e.g. if seed 3 gave 4 here, the AI
        // also draws 4; any other Random call before the AI's draw would spoil this.
        Random.InitState(seed);

        // Waits at most 40 s and stops as soon as the scene leaves the menus.
        for (int i = 0; i < 40 && Scene() == "Menus"; i++)
        {
            cabinet.Wait(1);
        }

        // It chose a single game and a number of players with the trackball, paid a quarter at a time and picked the bowlers.
        Assert.Equal("Game", Scene());
        Assert.Equal(4, Settings.Instance.NumPlayers);
        Assert.False(Settings.Instance.IsTournament);
        Assert.Equal(plays + 4, Audits.totalPlays);
        // Four plays at pricePerPlay 100 are 400 cents, sixteen quarters at coin1 = 25, with no
        // cash left over.
        Assert.Equal(coins + 400, Audits.coin1);
        Assert.Equal(0u, VeltaVoIO.CashAvailable(0));
        BowlerData.Character[] bowlers = { BowlerData.Character.PETER, BowlerData.Character.LOIS, BowlerData.Character.BRIAN, BowlerData.Character.CHRIS };
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(bowlers[i], Settings.Instance.GetBowlerData(i).Bowler);
        }

        // In the game it lines up and throws for each bowler in turn, well within the game's time-outs;
        // the scores screen after the first frame shows all four bowlers' throws.
        Bowling game = GameObject.Find("GameManager").GetComponent<Bowling>();
        // Gives the four bowlers at most 150 s to finish the first frame.
        for (int i = 0; i < 150 && game.GetState().GetStateName() != "StateScoresScreen"; i++)
        {
            cabinet.Wait(1);
        }
        string show = Host.Show();
        for (int i = 1; i <= 4; i++)
        {
            Assert.Contains("ScoresScreen/Scoreboard_P" + i + "/F1 Throw", show);
        }
    }

    [Fact]
    public void WithNoFileIniManagerLoadsNothingAndTheAIStaysOff()
    {
        PowerOnWith(null);

        // Load returns false when there is no such file.
        Assert.False(new IniManager().Load("AIPlayer"));
        Assert.False(AIOn());
    }

    [Fact]
    public void AFileWithoutTheKeyGivesNoValueAndTheAIStaysOff()
    {
        PowerOnWith("[AIPlayer]\n# no switch here\nSpeed=3\n");

        IniManager ini = new IniManager();
        Assert.True(ini.Load("AIPlayer"));
        Assert.Equal("3", ini.Get("Speed"));
        // A key absent from the file gives null rather than an empty string.
        Assert.Null(ini.Get("Active"));
        Assert.False(AIOn());
    }
}
