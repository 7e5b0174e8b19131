/*
 * Shows two read-only ticket counts, the current audit and the lifetime total. Each label is tied
 * to a stored counter by its "Audits.ticketsWon" or "LifetimeAudits.ticketsWon" string, and a Back
 * button returns through AdjustablesManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class MenuTicketAudits : AdjustablesMenu
{
    protected override void Awake()
    {
        base.Awake();
        
        menu = new List<AdjustablesItem>
        {
            new ItemLabel("Ticket Audits", "Title", "", "", AdjustablesItem.Type.NONE, ""),
            new ItemDivider(),
            new ItemLabel("Tickets Dispensed", "TicketsDispensedLabel", "", "", AdjustablesItem.Type.INT, "Audits.ticketsWon"),
            new ItemLabel("Lifetime Tickets Dispensed", "LifetimeTicketsLabel", "", "", AdjustablesItem.Type.INT, "LifetimeAudits.ticketsWon"),
            new ItemDivider(),
            new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack", AdjustablesItem.Type.NONE, "")
        };
    }

    public override System.Reflection.MethodInfo CreateMethod(string memberName)
	{
		// Only OnBack is named by the menu list, and it must stay public to be found by name.
		return typeof(MenuTicketAudits).GetMethod(memberName);
	}

    public void OnBack()
    {
        AdjustablesManager.instance.GoBack();
    }    
}
