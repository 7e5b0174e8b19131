/*
 * Checks ticket payouts as the total of board 0's two ticket counters under different adjustables.
 * The cases are a strike in a game started through the menus, tickets owed at shutdown and paid
 * after a restart, tickets added straight to a Player, the mercy ticket, and the diagnostics tests
 * of the ticket and card dispensers. Most tests compare Paid with a value read before acting. The
 * restart test reloads Audits from its file and builds a new Host to act as a power cycle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TicketTests : GameTest
{
    /// <summary>
    /// Sums both dispensers, so a payout counts whichever of the two paid it.
    /// </summary>
    static uint Paid()
    {
        return Board.VIO_TicketsPaid(0, 0) + Board.VIO_TicketsPaid(0, 1);
    }

    // A one-player free game picked through the menus, a straight throw from the centre for a strike;
    // the board pays ticketsPerStrike and the loading canvas's TicketsDue counts down until it goes.
    [Fact]
    public void AStrikeInAOnePlayerGamePaysTicketsPerStrikeAndTicketsDueCountsDownToZero()
    {
        Adjustables.dispenseTickets = 1;
        Adjustables.ticketsPerStrike = 7;
        Adjustables.ticketsPerTicket = 1;
        Adjustables.displayPointsNotTickets = 0;
        Adjustables.eTicketsUsed = 0;
        Adjustables.freePlayOn = 1;
        Adjustables.onePlayerGameOnly = 0;
        Adjustables.startFrame = 1;
        Adjustables.redPinGame = 0;
        Adjustables.threeFrameGame = 0;
        uint paid = Paid();
        SceneManager.LoadScene("Menus");
        // Each press waits half a second first, so the scene has loaded and each menu has settled
        // before its input.
        foreach (string command in new[] { "press select", "press select", "press select", "press select" })
        {
            host.Wait(0.5f);
            host.Do(command);
        }
        Bowling game = GameObject.Find("GameManager").GetComponent<Bowling>();
        // Runs up to 600 frames for the game to reach the approach state, where a throw is taken.
        for (int i = 0; i < 600 && game.GetState().GetStateName() != "StateOnApproach"; i++)
        {
            host.Frame();
        }
        host.Do("roll 0 -400");
        host.Do("roll 0 1200");

        Transform due = GameObject.Find("LoadingScreenCanvas").transform.Find("TicketsDue");
        List<int> shown = new List<int>();
        // Stops after 600 frames, or once a count has been seen and TicketsDue has been hidden
        // again.
        for (int i = 0; i < 60 * 10 && (shown.Count == 0 || due.gameObject.activeSelf); i++)
        {
            host.Frame();
            int amount = due.gameObject.activeSelf ? int.Parse(due.Find("Amount").GetComponent<Text>().text) : 0;
            // A hidden TicketsDue reads as 0 and isn't kept, and only changes of the count are
            // recorded.
            if (amount > 0 && (shown.Count == 0 || shown[shown.Count - 1] != amount))
            {
                shown.Add(amount);
            }
        }
        Assert.Equal(10, game.CurrentPlayer.GetThrowResultsForFrame(0)[0].NumPinsDown);
        Assert.Equal(7u, Paid() - paid);
        // With 7 per strike and 1 ticket per ticket, the count steps from 7 down to 1 before it
        // hides.
        Assert.Equal(new[] { 7, 6, 5, 4, 3, 2, 1 }, shown);
        Assert.False(due.gameObject.activeSelf);
    }

    [Fact]
    public void TicketsOwedAtShutdownArePaidAfterTheNextStart()
    {
        Adjustables.trackTicketsDispensing = 1;
        // With the dispensers empty, the 25 + 15 asked for stay owed, and the owed 40 is written
        // to the Audits file.
        host.Do("tickets empty");
        TicketManager tickets = GameObject.Find("AppManager").GetComponent<TicketManager>();
        tickets.Dispense(25, 0);
        tickets.Dispense(15, 1);
        host.Wait(6);
        // A leading bar is added so the field matches even at the very start of the file.
        Assert.Contains("|ticketsToDispense|40|", "|" + File.ReadAllText("Audits"));

        // Power off and on in the same folder: the audits are read from their file again.
        Audits.Clear();
        Audits.Load();
        Host restarted = new Host();
        restarted.Wait(6);
        // The new host pays the 40 owed, and its count of owed tickets goes back to 0.
        Assert.Equal(40u, Paid());
        Assert.Contains("owed 0", restarted.Do("tickets"));

        // Paid once: the next start owes nothing more.
        Audits.Clear();
        Audits.Load();
        new Host().Wait(6);
        Assert.Equal(0u, Paid());
    }

    // A strike's tickets as the game hands them to the player (Bowling.PlayerTickets → Player.AddTickets).
    [Theory]
    [InlineData(1, 10)]
    [InlineData(0, 0)]
    public void AStrikePaysItsTicketsOnlyWithTicketsOn(int dispenseTickets, uint paid)
    {
        Adjustables.dispenseTickets = dispenseTickets;
        Adjustables.ticketsPerTicket = 1;
        Adjustables.displayPointsNotTickets = 0;
        // The Player needs no BowlerData for this. With ticketsPerTicket at 1, 10 tickets show as
        // 10 due only when dispensing is on.
        new Player(10, null, 0).AddTickets(10);
        host.Wait(0.05f);
        Assert.Equal(paid > 0, Host.Show().Contains("TicketsDue/Amount: 10"));
        // After 2 seconds the tickets are paid and TicketsDue has gone.
        host.Wait(2);
        Assert.Equal(paid, Paid());
        Assert.DoesNotContain("TicketsDue", Host.Show());
    }

    // Mercy Ticket: a game that won no ticket, with a score that pays none, pays one ticket at its end.
    [Theory]
    [InlineData(1, 1u)]
    [InlineData(0, 0u)]
    public void AGameThatWonNoTicketPaysOneMercyTicketOnlyWithMercyTicketOn(int mercyTicket, uint paid)
    {
        Adjustables.dispenseTickets = 1;
        Adjustables.ticketsPerTicket = 1;
        Adjustables.displayPointsNotTickets = 0;
        Adjustables.eTicketsUsed = 0;
        // No tickets come from the score, so at 240 only the mercy ticket can pay.
        Adjustables.ticketsPer200Game = 0;
        Adjustables.mercyTicket = mercyTicket;
        StartGame(10, BowlerData.Character.PETER);
        Throw(1000, 1200);
        Throw(1000, 1200);
        Until("StateEndOfGameScreen");
        host.Wait(1);
        Assert.Equal(240, game.CurrentPlayer.GetScore());
        Assert.Equal(paid, Paid());
    }

    [Fact]
    public void TheTicketTestMenuPaysFromEachSpitter()
    {
        OpenDiagnostics("Test the ticket spitters");
        Pick("5 tickets from Ticket Spitter 1");
        Pick("5 tickets from Ticket Spitter 2");
        // The wait lets both dispensers finish paying before their counts are read.
        host.Wait(1);
        Assert.Equal("paid: spitter1 5, spitter2 5; owed 0\n", host.Do("tickets"));
    }

    [Fact]
    public void TheCardTestVendsACardUnlessTheDispenserIsEmpty()
    {
        OpenDiagnostics("Test the card spitter");
        Pick("Dispenses One Card");
        // The first pick vends a card; after the dispenser is set empty, the second pick vends
        // none, so the count stays at 1 and the button shows the empty message.
        host.Do("cards empty");
        Pick("Dispenses One Card");
        Assert.Contains("dispensed 1,", host.Do("cards"));
        Assert.Contains("Dispense1Button/Text: Card Dispenser Empty", Host.Show());
    }
}
