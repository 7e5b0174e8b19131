/*
 * Builds the coin and ticket meter test menu and handles its buttons. Each ItemButton names its
 * handler as a string, and CreateMethod turns that string into a MethodInfo by reflection on this
 * class, so every handler must stay public and keep its exact name. Coin handlers pulse a meter
 * through VeltaVoIO.ClickCoinMeter. Ticket handlers go through the TicketManager found on the
 * AppManager object. Back returns through AdjustablesManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;

public class MenuCoinDiagnostics : AdjustablesMenu
{
    public MenuCoinDiagnostics()
        : base()
    {

    }

    protected override void Awake()
    {
        // The base setup runs first, and only then is menu assigned. The last string of each
        // ItemButton is the handler name later passed to CreateMethod.
        base.Awake();

        // In home mode no meters are offered, so the menu holds only Back.
        if (HardwareSettings.IsHomeMode())
        {
            menu = new List<AdjustablesItem> {
                new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
            };
        }
        else
        {
            // Each meter gets buttons for one, five and ten counts. Meter 1 maps to index 0 and
            // meter 2 to index 1 in the handlers below.
            menu = new List<AdjustablesItem> {
                new ItemLabel("Coin/Meter Test", "Title"),
                new ItemDivider(),
                new ItemButton("Advance Coin Meter 1 One", "Coin1OneButton", "Advance coin meter 1 one count", "OnCoinMeter1Advance1"),
                new ItemButton("Advance Coin Meter 1 Five", "Coin1FiveButton", "Advance coin meter 1 five count", "OnCoinMeter1Advance5"),
                new ItemButton("Advance Coin Meter 1 Ten", "Coin1TenButton", "Advance coin meter 1 ten count", "OnCoinMeter1Advance10"),
                new ItemButton("Advance Coin Meter 2 One", "Coin2OneButton", "Advance coin meter 2 one count", "OnCoinMeter2Advance1"),
                new ItemButton("Advance Coin Meter 2 Five", "Coin2FiveButton", "Advance coin meter 2 five count", "OnCoinMeter2Advance5"),
                new ItemButton("Advance Coin Meter 2 Ten", "Coin2TenButton", "Advance coin meter 2 ten count", "OnCoinMeter2Advance10"),
                new ItemDivider(),
                new ItemButton("Advance Ticket Meter 1 One", "Ticket1OneButton", "Advance ticket meter 1 one count", "OnTicketMeter1Advance1"),
                new ItemButton("Advance Ticket Meter 1 Five", "Ticket1FiveButton", "Advance ticket meter 1 five count", "OnTicketMeter1Advance5"),
                new ItemButton("Advance Ticket Meter 1 Ten", "Ticket1TenButton", "Advance ticket meter 1 ten count", "OnTicketMeter1Advance10"),
                new ItemButton("Advance Ticket Meter 2 One", "Ticket2OneButton", "Advance ticket meter 2 one count", "OnTicketMeter2Advance1"),
                new ItemButton("Advance Ticket Meter 2 Five", "Ticket2FiveButton", "Advance ticket meter 2 five count", "OnTicketMeter2Advance5"),
                new ItemButton("Advance Ticket Meter 2 Ten", "Ticket2TenButton", "Advance ticket meter 2 ten count", "OnTicketMeter2Advance10"),
                new ItemDivider(),
                new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
            };
        }
    }

    /// <summary>
    /// Type.GetMethod finds only public methods, by exact name, and returns null when none matches.
    /// A misspelled or non-public handler string therefore resolves to null.
    /// </summary>
    public override MethodInfo CreateMethod(string memberName)
    {
        return typeof(MenuCoinDiagnostics).GetMethod(memberName);
    }

    /// <summary>
    /// Board and meter index are set directly, and only the pulse count is read from the string.
    /// For "Meters.0.1", IndexOf(".") is 6, so Substring(9) is "1" and one pulse goes to board 0,
    /// meter 0. The +3 steps over the first dot, the one-character middle digit and the second dot,
    /// so it holds only while that middle part is a single character.
    /// </summary>
    public void OnCoinMeter1Advance1() {
        string meterName = "Meters.0.1";
        int subStrLimit = meterName.IndexOf(".");

        uint board;
        int meterIndex; // 0 or 1
        board = 0;
        meterIndex = 0;
        int pulseValue;
        pulseValue = Convert.ToInt32(meterName.Substring(subStrLimit + 3));
        VeltaVoIO.ClickCoinMeter(board, meterIndex, pulseValue);
    }

    public void OnCoinMeter1Advance5() {
        string meterName = "Meters.0.5";
        int subStrLimit = meterName.IndexOf(".");

        uint board;
        int meterIndex; // 0 or 1
        board = 0;
        meterIndex = 0;
        int pulseValue;
        pulseValue = Convert.ToInt32(meterName.Substring(subStrLimit + 3));
        VeltaVoIO.ClickCoinMeter(board, meterIndex, pulseValue);
    }

    /// <summary>
    /// "Meters.0.10" gives Substring(9) = "10", so the two-digit count parses the same way.
    /// </summary>
    public void OnCoinMeter1Advance10() {
        string meterName = "Meters.0.10";
        int subStrLimit = meterName.IndexOf(".");

        uint board;
        int meterIndex; // 0 or 1
        board = 0;
        meterIndex = 0;
        int pulseValue;
        pulseValue = Convert.ToInt32(meterName.Substring(subStrLimit + 3));
        VeltaVoIO.ClickCoinMeter(board, meterIndex, pulseValue);
    }

    /// <summary>
    /// Meter 2 is index 1 on the same board 0. The middle 1 in "Meters.1.1" is never read; only the
    /// trailing count is.
    /// </summary>
    public void OnCoinMeter2Advance1() {
        string meterName = "Meters.1.1";
        int subStrLimit = meterName.IndexOf(".");

        uint board;
        int meterIndex; // 0 or 1
        board = 0;
        meterIndex = 1;
        int pulseValue;
        pulseValue = Convert.ToInt32(meterName.Substring(subStrLimit + 3));
        VeltaVoIO.ClickCoinMeter(board, meterIndex, pulseValue);
    }

    public void OnCoinMeter2Advance5() {
        string meterName = "Meters.1.5";
        int subStrLimit = meterName.IndexOf(".");

        uint board;
        int meterIndex; // 0 or 1
        board = 0;
        meterIndex = 1;
        int pulseValue;
        pulseValue = Convert.ToInt32(meterName.Substring(subStrLimit + 3));
        VeltaVoIO.ClickCoinMeter(board, meterIndex, pulseValue);
    }

    public void OnCoinMeter2Advance10() {
        string meterName = "Meters.1.10";
        int subStrLimit = meterName.IndexOf(".");

        uint board;
        int meterIndex; // 0 or 1
        board = 0;
        meterIndex = 1;
        int pulseValue;
        pulseValue = Convert.ToInt32(meterName.Substring(subStrLimit + 3));
        VeltaVoIO.ClickCoinMeter(board, meterIndex, pulseValue);
    }

    /// <summary>
    /// AppManager is looked up by name on every click, so this needs an active object of that name
    /// that carries a TicketManager. The first argument selects ticket meter 0 or 1, and the second
    /// is the count, here one.
    /// </summary>
    public void OnTicketMeter1Advance1() {
        TicketManager ticketManager = GameObject.Find("AppManager").GetComponent<TicketManager>();
        ticketManager.ClickTicketsEcho(0, 1);
    }

    public void OnTicketMeter1Advance5() {
        TicketManager ticketManager = GameObject.Find("AppManager").GetComponent<TicketManager>();
        ticketManager.ClickTicketsEcho(0, 5);
    }

    public void OnTicketMeter1Advance10() {
        TicketManager ticketManager = GameObject.Find("AppManager").GetComponent<TicketManager>();
        ticketManager.ClickTicketsEcho(0, 10);
    }

    /// <summary>
    /// Same lookup as above, with index 1 for the second ticket meter.
    /// </summary>
    public void OnTicketMeter2Advance1() {
        TicketManager ticketManager = GameObject.Find("AppManager").GetComponent<TicketManager>();
        ticketManager.ClickTicketsEcho(1, 1);
    }

    public void OnTicketMeter2Advance5() {
        TicketManager ticketManager = GameObject.Find("AppManager").GetComponent<TicketManager>();
        ticketManager.ClickTicketsEcho(1, 5);
    }

    public void OnTicketMeter2Advance10() {
        TicketManager ticketManager = GameObject.Find("AppManager").GetComponent<TicketManager>();
        ticketManager.ClickTicketsEcho(1, 10);
    }

    /// <summary>
    /// Target of the Back item in both menu variants. The navigation itself belongs to
    /// AdjustablesManager.
    /// </summary>
    public void OnBack()
    {
        AdjustablesManager.instance.GoBack();
    }

}
