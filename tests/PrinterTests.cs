using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The receipt printer on serial port 0, read back from the stand-in's printed receipts.
public class PrinterTests : HostTest
{
    static PrinterManager Printer()
    {
        return GameObject.Find("AppManager").GetComponent<PrinterManager>();
    }

    static string[] Printed()
    {
        // No file means nothing has been printed yet, so an empty array lets the asserts compare
        // against nothing.
        return File.Exists("PrinterOutput.txt") ? File.ReadAllLines("PrinterOutput.txt") : new string[0];
    }

    // Centred on a line of the font: large double-width holds 24 characters, small double-width 32.
    static string Centred(string text, int columns)
    {
        // Spaces round down on an odd remainder: "TEST PRINTOUT" is 13 characters, so (24 - 13) /
        // 2 = 5 spaces.
        return new string(' ', (columns - text.Length) / 2) + text;
    }


    [Fact]
    public void ThePrinterTestMenuPrintsTheTestSheetAndCutsIt()
    {
        OpenDiagnostics("Test the printer.");
        Pick("Print out a test sheet");

        string[] sheet =
        {
            Centred("TEST PRINTOUT", 24), Centred("ONLY A TEST", 24),
            Centred("01/01/0000", 32), Centred("YOUR LOCATION HERE", 32), Centred("ACCOMPLISHED!!", 32), Centred("FREE FREE!!", 32),
            Centred("TEST PRINTOUT", 24), Centred("ONLY A TEST", 24),
            "---- cut ----"
        };
        // Blank lines are dropped so only the printed text and the cut are compared.
        Assert.Equal(sheet, Printed().Where(line => line != "").ToArray());
    }

    [Theory]
    [InlineData("empty", "PrinterEmpty")]
    [InlineData("low", "PrinterLow")]
    public void PaperStateShowsItsBlinkingGraphicWithin5Seconds(string paper, string graphic)
    {
        Adjustables.printerEnabled = 1;
        host.Do("paper " + paper);

        bool shown = false;
        // One frame at a time for at most 5 seconds of game time, stopping at the first frame the
        // graphic shows, so a frame where it has blinked off can't fail the test.
        for (float t = 0; t < 5 && !shown; t += Engine.FrameTime)
        {
            host.Frame();
            shown = Host.Show().Contains("image LoadingScreenCanvas/PrinterStatus: " + graphic + "\n");
        }
        Assert.True(shown);
    }

    // Bowling.EndOfGame hands each player to PrintPrizes (EndOfGameTests finds the prize of a game bowled to its end):
    // a score below every prize score prints nothing.
    [Fact]
    public void AScoreBelowEveryPrizeScorePrintsNothing()
    {
        Adjustables.printerEnabled = 1;
        Adjustables.printedAchievementScore3 = 60;
        PrinterManager printer = Printer();
        printer.SetPrintoutText(PrinterManager.PrintoutType.SCORE3, "FREE SODA");  // as DataEntryScreen saves it
        ulong coupons = Audits.printerCoupon3Earned;

        Player player = new Player(10, null, 0);
        // Ten frames of two throws (i / 2 is the frame): 19 × 3 + 2 = 59, one below the prize
        // score of 60.
        for (int i = 0; i < 20; i++)
        {
            player.ThrowComplete(i / 2, i == 19 ? 2 : 3, new List<int>(new int[10]));
        }
        printer.PrintPrizes(player);

        Assert.Empty(Printed());
        // No prize printed means no coupon counted either.
        Assert.Equal(coupons, Audits.printerCoupon3Earned);
    }
}
