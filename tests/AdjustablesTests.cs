/*
 * Drives the operator menus of a freshly booted cabinet through HostTest's GoTo and Pick, which
 * find items by their help text. The tests then check the effects on the Adjustables file, on the
 * Audits and LifetimeAudits counters and on the text that Host.Show reports. Each test first sets
 * a static Adjustables value or drops money, then navigates, then reads the stored values back.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdjustablesTests : HostTest
{
    /// <summary>
    /// Formats cents as US dollars with two decimals, so 250 gives "$2.50", in the same form as the
    /// amounts the coin audits page is expected to show.
    /// </summary>
    static string Money(ulong cents)
    {
        return ((decimal)cents / 100).ToString("C2", new CultureInfo("en-US"));
    }

    [Fact]
    public void AGameAdjustableRaisedByItsStepIsSavedInTheAdjustablesFile()
    {
        // Set to 30 so that the single roll below can be checked against a known result: the test
        // expects 35.
        Adjustables.timeOutSecondsMenus = 30;
        host.Do("press adjustables");
        host.Wait(0.5f);
        Assert.Equal("Adjustables", SceneManager.GetActiveScene().name);

        Pick("adjust Coins, Game");
        Pick("adjust Game settings");
        GoTo("the menus time out");
        // A sideways roll of the trackball changes the selected value, and one roll of 150 is
        // expected to add one step.
        host.Do("roll 150 0");
        host.Wait(0.1f);
        Pick("Go Back");
        Pick("Go Back");

        Assert.Contains("Family Guy Bowling", Host.Show());
        // The leading "|" makes the match need a separator before the name, so a longer key ending
        // in the same letters cannot match, and prepending it also covers the key being first in
        // the file.
        Assert.Contains("|timeOutSecondsMenus|35|", "|" + File.ReadAllText("Adjustables"));
    }

    [Fact]
    public void AnEditStopsAtItsMaximum()
    {
        // Two Add presses from 995 must end at 1000, so the value stops at its maximum instead of
        // going one step past it.
        Adjustables.coin1 = 995;
        Open();
        Pick("adjust Coins, Game");
        Pick("adjust Coin settings");
        Pick("1st coin slot");
        Pick("Add to the Value");
        Pick("Add to the Value");

        Assert.Equal(1000, Adjustables.coin1);
        // The title shows the value as dollars, so 1000 cents is $10.00.
        Assert.Contains("Title: Coin 1 -- $10.00", Host.Show());
    }

    [Fact]
    public void ClearAuditsZeroesAuditsButNotLifetimeAudits()
    {
        host.Do("coin 1");
        host.Wait(0.2f);
        ulong lifetime = LifetimeAudits.coin1;
        Assert.NotEqual(0UL, Audits.coin1);

        Open();
        Pick("all Audits for");
        Pick("Reset all Audits");
        Pick("Reset all Audits");

        Assert.Equal(0UL, Audits.coin1);
        Assert.Equal(lifetime, LifetimeAudits.coin1);
        // Guards the comparison above: the lifetime count must really have moved with the coin, or
        // keeping it would prove nothing.
        Assert.NotEqual(0UL, lifetime);
    }

    // SELECT2 is an ordinary select; only the service-credit input held while choosing it clears everything.
    [Fact]
    public void FactoryResetClearsLifetimeAuditsOnlyWithTheServiceCreditInputHeld()
    {
        host.Do("coin 1");
        host.Wait(0.2f);
        Open();
        Pick("adjust Coins, Game");
        Pick("Reset ALL defaults");
        GoTo("Reset all Adjustables");
        host.Do("press select2");
        host.Wait(0.2f);
        Assert.NotEqual(0UL, LifetimeAudits.coin1);

        Pick("Reset ALL defaults");
        // Switch 3 on board 0 is on only for this one choice; with it held, the same item that
        // select2 left alone now zeroes the lifetime audits.
        Board.VIO_SetSwitch(0, 3, 1); // SW_SERVICECREDIT
        Pick("Reset all Adjustables");
        Board.VIO_SetSwitch(0, 3, 0);
        Assert.Equal(0UL, LifetimeAudits.coin1);
    }

    [Fact]
    public void TheSwitchTestNamesAPressedSwitch()
    {
        OpenDiagnostics("Switch Test screen");

        // Switch 10 is held across a 0.2 s wait so the screen has time to update, and it is
        // released only after the snapshot has been taken.
        Board.VIO_SetSwitch(0, 10, 1); // SW_START
        host.Wait(0.2f);
        string shown = Host.Show();
        Board.VIO_SetSwitch(0, 10, 0);

        Assert.Contains("SwitchTestScreen/StartButton/Button: SwitchOn", shown);
        // An unpressed switch must read SwitchOff, so the screen names the pressed switch and does
        // not light them all.
        Assert.Contains("SwitchTestScreen/LeftButton/Button: SwitchOff", shown);
    }

    [Fact]
    public void TheCoinAuditsPageShowsTheCoinsThatWereDropped()
    {
        // Cleared so that the current counts come only from the two coins and the one bill dropped
        // here.
        Audits.Clear();
        host.Do("coin 1");
        host.Do("coin 1");
        host.Do("bill");
        host.Wait(0.2f);

        Open();
        Pick("all Audits for");
        Pick("View Coin Audits");

        string shown = Host.Show();
        // Two coins give twice the coin 1 value, so 25 cents each shows $0.50.
        Assert.Contains("Coin 1 Current -- " + Money(2 * (ulong)Adjustables.coin1), shown);
        Assert.Contains("Dollar Bill Current -- " + Money((ulong)Adjustables.dba), shown);
    }
}
