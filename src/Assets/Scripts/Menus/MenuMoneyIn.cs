/*
 * Payment screen. In coin mode it shows the credit inserted and the game cost; in card-swipe mode
 * it shows the swipes still owed. It polls CoinManager every frame and, once nothing is owed,
 * reports MENU_MONEY_DUE complete so MenuManager moves on. A 45-second countdown runs alongside:
 * it loads Attract at zero, a MONEY_ADDED event resets it, and each select press takes one second
 * off. Update does nothing until Activate has looked up the child components and set
 * isCountingDown.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Globalization;

public class MenuMoneyIn : MenuScreen
{
    private UnityEngine.UI.Text moneyIn;
    private UnityEngine.UI.Text moneyDue;
    private UnityEngine.UI.Text swipesDue;
    private UnityEngine.UI.Text countdown;
    private GameObject background;
    private GameObject backgroundSwipe;
    /// <summary>
    /// secondsRemaining is the displayed count; timer is the Time.time at which the next one-second
    /// tick is due.
    /// </summary>
    private int secondsRemaining;
    private float timer;
    private bool isCountingDown;

    private const int countdownSeconds = 45;
    /// <summary>
    /// This holds the swipe count from the previous frame, so a change reveals that a card was
    /// swiped.
    /// </summary>
    private int savedSwipesDue;
    private AudioSource coinSoundSource;
    private AudioSource clockSoundSource;

    public override void Activate()
    {
        background = transform.Find("Background").gameObject;
        backgroundSwipe = transform.Find("BackgroundSwipe").gameObject;
        moneyIn = transform.Find("MoneyIn").GetComponent<Text>();
        moneyDue = transform.Find("MoneyDue").GetComponent<Text>();
        swipesDue = transform.Find("Swipes").GetComponent<Text>(); 
        if (Adjustables.swipeCardOn == 1)
        {
            background.SetActive(false);
            backgroundSwipe.SetActive(true);
            moneyIn.gameObject.SetActive(false);
            moneyDue.gameObject.SetActive(false);

            // Get swipes due
            swipesDue.text = GetSwipesDueText();
            // Save off for later to see if it changes
            savedSwipesDue = Convert.ToInt32(swipesDue.text);
        }
        else
        {
            background.SetActive(true);
            backgroundSwipe.SetActive(false);
            moneyIn.text = GetMoneyAvailableText();
            moneyDue.text = GetCostToPlayText();
            swipesDue.gameObject.SetActive(false);
        }
        countdown = transform.Find("TimeoutCounter").GetComponent<Text>();
        // The coin sound sits on the MoneyIn object, which is hidden in swipe mode; MoneyAdded
        // plays it only when swipe mode is off.
        coinSoundSource = moneyIn.GetComponent<AudioSource>();
        // Audio
        coinSoundSource.clip = Resources.Load("Audio/FX/FGB_CoinIntoSlot") as AudioClip;
        clockSoundSource = countdown.GetComponent<AudioSource>();
        // Audio
        clockSoundSource.clip = Resources.Load("Audio/FX/FGB_ClickSofter") as AudioClip;

        isCountingDown = false;
        // The controller is cleared so a select press still flagged from the previous screen does
        // not shorten the countdown at once.
        controller.Clear();
        countdown.text = countdownSeconds.ToString();
        secondsRemaining = countdownSeconds;
        // The first tick falls one second after activation.
        timer = Time.time + 1.0f;
        isCountingDown = true;
    }

    /// <summary>
    /// This replaces the base Update without calling it, so this screen has no selectable buttons
    /// to navigate.
    /// </summary>
    protected override void Update()
    {
        if(isCountingDown)
        {
            // Bump the timer out
            if (controller.IsActionSet(VirtualIOController.GameActions.SELECT_BUTTON))
            {
                // A press lowers the count but never below 1, so only a tick can reach zero. The
                // tick timer restarts, so the next automatic decrement comes a full second later.
                if (secondsRemaining > 1)
                {
                    secondsRemaining--;
                }
                controller.Clear();
                countdown.text = secondsRemaining.ToString();
                timer = Time.time + 1.0f;
                clockSoundSource.Play();
            }

            if (Time.time >= timer)
            {
                // At zero, Attract loads directly rather than through MenuManager, so no audits
                // are recorded and no charge is made.
                secondsRemaining--;
                if (secondsRemaining == 0)
                {
                    // Go back to Attract
                    SceneManager.LoadScene("Attract");
                }
                else
                {
                    countdown.text = secondsRemaining.ToString();
                    timer = Time.time + 1.0f;
                    clockSoundSource.Play();

                }
            }
            if (Adjustables.swipeCardOn == 1)
            {
                // Any change in the count triggers a dispense when automatic tickets are
                // configured. For example, with pricePerPlay 100, a due amount falling from 200 to
                // 100 changes "2" to "1" and dispenses autoTickets.
                savedSwipesDue = Convert.ToInt32(swipesDue.text);
                swipesDue.text = GetSwipesDueText();
                int swipes = Convert.ToInt32(swipesDue.text);
                if (swipes != savedSwipesDue)
                {
                    if (Adjustables.dispenseTickets == 1 && Adjustables.eTicketsUsed == 1 && Adjustables.autoTickets > 0)
                    {
                        // Automatically dispense tickets after a swipe
                        TicketManager tm = GameObject.Find("AppManager").GetComponent<TicketManager>();
                        tm.Dispense(Adjustables.autoTickets, 0);
                    }
                }
            }
            else
            {
                // In coin mode both amounts are refreshed every frame.
                moneyIn.text = GetMoneyAvailableText();
                this.moneyDue.text = GetCostToPlayText();
            }

            // Start the game if the money due is 0
            CoinManager cm = GameObject.Find("AppManager").GetComponent<CoinManager>();
            int moneyDue = cm.GetMoneyDue();
            // SelectionMade makes MenuManager activate bowler selection, which deactivates this
            // screen and stops these updates.
            if (moneyDue <= 0)
            {
                SelectionMade();
            }

        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        EventManager.StartListening(EventManager.EventID.MONEY_ADDED, MoneyAdded);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        EventManager.StopListening(EventManager.EventID.MONEY_ADDED, MoneyAdded);
    }

    private void MoneyAdded()
    {
        // Play coin sound effect, and update countdown
        if (Adjustables.swipeCardOn == 0)
        {
            coinSoundSource.Play();
        }
        // Only the count resets; the text changes at the next tick. For example, at 10 seconds
        // left a coin makes the next tick show 44.
        secondsRemaining = countdownSeconds;
    }

    protected override void SelectionMade()
    {
        // This also runs on MENU_SELECTION_MADE through the subscription in the base class.
        EventManager.TriggerEvent(EventManager.EventID.MENU_COMPLETE, (int)MenuManager.Menu.MENU_MONEY_DUE);
    }

    private string GetMoneyAvailableText()
    {
        // Get the money available
        uint cents = VeltaVoIO.CashAvailable(0);
        // Cents are converted to dollars in decimal, and en-US "C2" formatting turns 150 into
        // $1.50.
        decimal money = (decimal)cents / 100;
        return money.ToString("C2", new CultureInfo("en-US"));
    }

    private string GetMoneyDueText()
    {
        CoinManager cm = GameObject.Find("AppManager").GetComponent<CoinManager>();
        int cents = cm.GetMoneyDue();
        decimal money = (decimal)cents / 100;
        return money.ToString("C2", new CultureInfo("en-US"));
    }

    private string GetSwipesDueText()
    {
        CoinManager cm = GameObject.Find("AppManager").GetComponent<CoinManager>();
        int cents = cm.GetMoneyDue();
        int swipesDue = 0;
        if (Adjustables.threeFrameGame == 1)
        {
            // Integer division truncates. For example, 250 owed at a price of 100 shows 2 swipes.
            swipesDue = cents / Adjustables.priceThreeFrame;
        }
        else
        {
            swipesDue = cents / Adjustables.pricePerPlay;
        }
        return swipesDue.ToString();
    }

    private string GetCostToPlayText()
    {
        CoinManager cm = GameObject.Find("AppManager").GetComponent<CoinManager>();
        // This shows the full cost of the game, not the amount still owed.
        int cents = cm.GetCost();
        decimal money = (decimal)cents / 100;
        return money.ToString("C2", new CultureInfo("en-US"));
    }
}
