/*
 * Holds the ticket payout settings. Each value row is tied by a string such as
 * "Adjustables.ticketValue" to a stored setting and has no action of its own. The two action rows
 * open the dispense-values menu or clear owed tickets through the TicketManager on AppManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MenuTicketAdjust : AdjustablesMenu
{
    protected override void Awake()
    {
        base.Awake();
        
        menu = new List<AdjustablesItem>
        {
            new ItemLabel("Ticket Adjustments", "Title", "", "", AdjustablesItem.Type.NONE, ""),
            new ItemDivider(),
            new ItemButton("Dispense Tickets", "DispenseTicketsButton", "Should the game spit tickets. If OFF, no tickets dispensed regardless of other settings", "", AdjustablesItem.Type.BOOL, "Adjustables.dispenseTickets", 1, 0, 1, 0),
            new ItemButton("Ticket Amount Per Ticket", "TicketPerTicketButton", "Number of tickets per ticket", "", AdjustablesItem.Type.INT, "Adjustables.ticketsPerTicket", 1, 1, 10, 1),
            new ItemButton("Ticket Value (100 = $0.01)", "TicketValueButton", "Value of a ticket in 1/100ths (1 cent is 100)", "", AdjustablesItem.Type.INT, "Adjustables.ticketValue", 1, 1, 400, 100),
            new ItemButton("Mercy Ticket", "MercyTicketButton", "If Mercy Ticket is on, player will always win at least 1 ticket even if they didn't get any ticket events", "", AdjustablesItem.Type.BOOL, "Adjustables.mercyTicket", 1, 0, 1, 1),
            new ItemButton("E-Tickets Used", "ETicketButton", "Turn on if using E-Tickets. If E-Tickets are on, tickets are only paid off in 1 Player games", "", AdjustablesItem.Type.BOOL, "Adjustables.eTicketsUsed", 1, 0, 1, 0),
            new ItemButton("Auto Tickets Per Player", "AutoTicketButton", "Only works if E-Tickets are ON. Set number of E-tickets to be paid to each player when they swipe their card to pay", "", AdjustablesItem.Type.INT, "Adjustables.autoTickets", 1, 0, 1000, 0),
            new ItemButton("Display Points Not Tickets", "DisplayPointsNotTicketsButton", "In Attract screens replace the word TICKETS with POINTS", "", AdjustablesItem.Type.BOOL, "Adjustables.displayPointsNotTickets", 1, 0, 1, 0),
            new ItemDivider(),
            new ItemButton("Ticket Dispense Values", "TicketDispenseValuesButton", "Go to menu to set values for tickets dispensed.", "OnTicketDispenseValues", AdjustablesItem.Type.NONE, ""),
            new ItemButton("Clear ALL Tickets Owed", "ClearTicketsButton", "Clear all tickets for all dispensers.", "OnClearTickets", AdjustablesItem.Type.NONE, ""),
            new ItemDivider(),
            new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack", AdjustablesItem.Type.NONE, "")
        };
    }

    /// <summary>
    /// GetMethod by name sees only public methods, so OnTicketDispenseValues, OnClearTickets and
    /// OnBack must stay public to match their strings above.
    /// </summary>
    public override System.Reflection.MethodInfo CreateMethod(string memberName)
	{
		return typeof(MenuTicketAdjust).GetMethod(memberName);
    }

    public void OnTicketDispenseValues()
    {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.TICKET_DISPENSE_VALUES);        
    }
    
    public void OnClearTickets()
    {
        // Adds an AudioSource to this object and plays a one-shot sound as feedback before the
        // owed tickets are cleared.
        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        AudioClip ac = (AudioClip)(Resources.Load("Audio/FX/FGB_BallHits3Pins"));
        audioSource.PlayOneShot(ac);
        // Finds the TicketManager on the AppManager object at press time. ClearTickets is called
        // right after the sound starts, without waiting for it to finish.
        TicketManager ticketManager = GameObject.Find("AppManager").GetComponent<TicketManager>();
        ticketManager.ClearTickets();
    }
    
    public void OnBack()
    {
        AdjustablesManager.instance.GoBack();
    }    
}
