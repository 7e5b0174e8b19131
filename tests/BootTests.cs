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
        EventManager.StartListening(EventManager.EventID.MONEY_ADDED, () => moneyAdded++);

        host.Do("coin 1");
        host.Wait(0.2f);

        Assert.Equal(before + (ulong)Adjustables.coin1, Audits.coin1);
        Assert.Equal(1, moneyAdded);
    }
}
