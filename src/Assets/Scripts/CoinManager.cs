/*
 * Counts coins arriving on IO board 0 each frame, adds their credited value to the current and
 * lifetime audits, and reports the price of the selected game. Update polls coin inputs 0, 1 and 2
 * and multiplies each count by its adjustable value. When any money arrives it saves the lifetime
 * audits and raises MONEY_ADDED; during an attract game it also ends the game and loads Menus. In
 * home mode nothing is counted and no money is due.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CoinManager : MonoBehaviour
{
    private bool coin1lockout;
    private bool coin2lockout;

    void Start ()
    {
        coin1lockout = true;
        coin2lockout = true;

        DontDestroyOnLoad(this);
    }

    void Update ()
    {
        bool uiTrigger = false;
        if (HardwareSettings.IsHomeMode())
        {
            return;
        }

        // A count of 2 on this input with coin1 set to 25 adds 50 to both the current and lifetime
        // audits.
        uint diff = VeltaVoIO.NewCoinCount(0, 0);
        if (diff > 0)
        {
            Audits.coin1 += (diff * (ulong)Adjustables.coin1);
            LifetimeAudits.coin1 += (diff * (ulong)Adjustables.coin1);
            uiTrigger = true;
        }

        diff = VeltaVoIO.NewCoinCount(0, 1);
        if (diff > 0)
        {
            Audits.coin2 += (diff * (ulong)Adjustables.coin2);
            LifetimeAudits.coin2 += (diff * (ulong)Adjustables.coin2);
            uiTrigger = true;
        }

        diff = VeltaVoIO.NewCoinCount(0, 2);
        if (diff > 0)
        {
            Audits.dba += (diff * (ulong)Adjustables.dba);
            LifetimeAudits.dba += (diff * (ulong)Adjustables.dba);
            uiTrigger = true;
        }


        if (uiTrigger)
        {
            VeltaVoIO.CashAvailable(0, -1);
            LifetimeAudits.Save();
            EventManager.TriggerEvent(EventManager.EventID.MONEY_ADDED);
            if (Settings.Instance.IsAttractGame())
            {
                Settings.Instance.EndAttractBowling();
                SceneManager.LoadScene("Menus");
            }
        }
    }

    public int GetMoneyDue()
    {
        if (HardwareSettings.IsHomeMode())
        {
            return 0;
        }

        int cost = GetCost();
        // Money due is the cost minus the cash the board reports: a cost of 100 with 75 inserted
        // gives 25, and more cash than cost gives a negative value.
        return ((int)(cost - VeltaVoIO.CashAvailable(0, -1))); 
    }

    /// <summary>
    /// Free play and home mode cost 0. Tournaments charge a flat price for 4 or 8 players and 0 for
    /// any other count. Regular games charge per player, so 3 players at a pricePerPlay of 50 cost
    /// 150, and priceThreeFrame is used instead when threeFrameGame is 1.
    /// </summary>
    public int GetCost()
    {
        int cost = 0;
        if (HardwareSettings.IsHomeMode() == false && Adjustables.freePlayOn == 0)
        {
            if (Settings.Instance.IsTournament == true)
            {
                if (Settings.Instance.NumTournamentPlayers == 4)
                {
                    cost = Adjustables.price4PlayerTournament;
                }
                else if (Settings.Instance.NumTournamentPlayers == 8)
                {
                    cost = Adjustables.price8PlayerTournament;
                }
            }
            else
            {
                if (Adjustables.threeFrameGame == 1)
                {
                    cost = Adjustables.priceThreeFrame * Settings.Instance.NumPlayers;
                }
                else
                {
                    cost = Adjustables.pricePerPlay * Settings.Instance.NumPlayers;
                }
            }
        }
        return cost;
    }

    public bool GetCoin1Lockout()
    {
        return coin1lockout;
    }

    public bool GetCoin2Lockout()
    {
        return coin2lockout;
    }
}
