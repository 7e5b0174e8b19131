/*
 * Drives the Menus scene with host commands (switch presses, trackball rolls, coins and bills) and
 * checks the scene that loads, the settings chosen, the credit left and the audit counters. The
 * constructor fixes the adjustables these tests depend on, such as paid play at 100 per play with
 * tournaments and timeouts on, before loading Menus. The helper Do waits half a second after each
 * command so a menu's transition ends before the next input. Audit counters are read at the start
 * of a test and checked as increases.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenusTests : HostTest
{
    public MenusTests()
    {
        Adjustables.freePlayOn = 0;
        Adjustables.pricePerPlay = 100;
        Adjustables.threeFrameGame = 0;
        Adjustables.tournaments = 1;
        Adjustables.onePlayerGameOnly = 0;
        Adjustables.swipeCardOn = 0;
        Adjustables.startFrame = 1;
        Adjustables.timeoutsEnabled = 1;
        Audits.coinsAtBoot = 0;
        SceneManager.LoadScene("Menus");
        host.Wait(0.5f);
    }

    void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            host.Do(command);
            host.Wait(0.5f);
        }
    }

    static bool Showing(string canvas)
    {
        // GameObject.Find returns only active objects, so a canvas that exists but is hidden
        // counts as not showing.
        return GameObject.Find(canvas) != null;
    }

    [Fact]
    public void CoinUpAndPickingThroughTheMenusLoadsTheGameWithTheChosenBowlers()
    {
        ulong plays = Audits.totalPlays, twoPlayerGames = Audits.twoPlayerGames, lois = Audits.loisPlays, stewie = Audits.stewiePlays;
        Assert.True(Showing("GameTypeMenuCanvas"));

        // The roll down moves the choice to a two-player game, so the price due is 2 × 100 =
        // $2.00.
        Do("press select", "roll 0 -300", "press select");
        Assert.False(Settings.Instance.IsTournament);
        Assert.Equal(2, Settings.Instance.NumPlayers);
        Assert.Contains("text MoneyInMenuCanvas/MoneyDue: $2.00", Host.Show());

        Do("coin 1");
        Assert.Contains("text MoneyInMenuCanvas/MoneyIn: $0.25", Host.Show());
        Do("bill", "bill");
        Assert.True(Showing("SelectBowlerMenuCanvas"));

        // Each player's prompt, then the trackball to a bowler: Lois below Peter, then Stewie right of Brian.
        Do("press select", "roll 0 -100", "press select", "press select", "roll 100 0", "press select");

        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(BowlerData.Character.LOIS, Settings.Instance.GetBowlerData(0).Bowler);
        Assert.Equal(BowlerData.Character.STEWIE, Settings.Instance.GetBowlerData(1).Bowler);
        // The coin showed $0.25 and the two bills then covered the rest; 25 is left as credit
        // after the game's $2.00 is taken.
        Assert.Equal(25u, VeltaVoIO.CashAvailable(0));
        // totalPlays counts each player, so one two-player game adds 2 to it but only 1 to
        // twoPlayerGames.
        Assert.Equal(plays + 2, Audits.totalPlays);
        Assert.Equal(twoPlayerGames + 1, Audits.twoPlayerGames);
        Assert.Equal(lois + 1, Audits.loisPlays);
        Assert.Equal(stewie + 1, Audits.stewiePlays);
    }

    [Fact]
    public void TooLittleMoneyKeepsTheMoneyInScreenUntilItsCountdownReturnsToAttract()
    {
        Do("press select", "press select", "coin 1");
        // After 40 seconds the money-in screen is still up with its countdown at 4; 6 more seconds
        // pass its end.
        host.Wait(40);
        Assert.True(Showing("MoneyInMenuCanvas"));
        Assert.Contains("TimeoutCounter: 4\n", Host.Show());

        host.Wait(6);
        Assert.Equal("Attract", SceneManager.GetActiveScene().name);
        // The quarter put in stays as credit when the screen times out.
        Assert.Equal(25u, VeltaVoIO.CashAvailable(0));
    }

    [Fact]
    public void WithNoChoiceTheMenusTimeOutToAttract()
    {
        // With no input the first menu is still up after 29 seconds, and 2 more seconds cross its
        // timeout.
        host.Wait(29);
        Assert.True(Showing("GameTypeMenuCanvas"));
        host.Wait(2);
        Assert.Equal("Attract", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FreePlaySkipsTheMoney()
    {
        // Set after the constructor but before the presses, so the menus see free play when the
        // game is chosen.
        Adjustables.freePlayOn = 1;
        Do("press select", "press select");
        Assert.True(Showing("SelectBowlerMenuCanvas"));
        // The music dips while Peter falls down the stairs, then comes back up
        host.Wait(2.5f);
        Assert.Equal(0.7f, GameObject.Find("MusicManager").GetComponent<MusicManager>().GetVolume());

        Do("press select");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(BowlerData.Character.PETER, Settings.Instance.GetBowlerData(0).Bowler);
        Assert.Equal(1, Settings.Instance.NumPlayers);
    }
}
