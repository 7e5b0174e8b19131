/*
 * Checks the first moments of a booted cabinet: a coin on slot 1 adds its value to the coin audits
 * and raises MONEY_ADDED once, and credit left unused survives a restart. The restart runs the
 * test assembly as a separate process in the same work folder. That process is driven by text
 * commands on its standard input, and its output is searched.
 */
using System.Diagnostics;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : HostTest
{
    [Fact]
    public void CoinOnCoin1IsCountedInTheAuditsAndRaisesMoneyAdded()
    {
        Assert.Equal("Attract", SceneManager.GetActiveScene().name);
        ulong before = Audits.coin1;
        int moneyAdded = 0;
        // The listener counts the events, so a doubled event would show as 2.
        EventManager.StartListening(EventManager.EventID.MONEY_ADDED, () => moneyAdded++);

        host.Do("coin 1");
        host.Wait(0.2f);

        Assert.Equal(before + (ulong)Adjustables.coin1, Audits.coin1);
        Assert.Equal(1, moneyAdded);
    }

    [Fact]
    public void CreditLeftAtPowerOffIsThereAfterTheNextBoot()
    {
        host.Do("coin 1");
        host.Do("coin 1");
        host.Wait(0.2f);
        // Two coin 1 drops at the factory value make 50 cents.
        Assert.Equal(50u, VeltaVoIO.CashAvailable(0));

        // Power off and on: the cabinet starts again in this folder, its board with no cash, and a game is asked for
        ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Host).Assembly.Location);
        // Both streams are redirected: the commands are written to the child's input, and its
        // whole output is searched afterwards.
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        using (Process cabinet = Process.Start(start))
        {
            cabinet.StandardInput.Write("press start\nwait 0.5\npress select\nwait 0.5\npress select\nwait 0.5\nshow\nquit\n");
            // Closing input ends the command stream; reading the output to its end before
            // WaitForExit keeps a full pipe from blocking the child.
            cabinet.StandardInput.Close();
            Assert.Contains("text MoneyInMenuCanvas/MoneyIn: $0.50", cabinet.StandardOutput.ReadToEnd());
            cabinet.WaitForExit();
        }
    }
}
