/*
 * Builds the operator menu that sets how many tickets each bowling event pays out, from spares,
 * strikes and turkeys to bands of final score. Awake fills the item list, CreateMenu lets the base
 * class build the menu and then may add a warning, and CreateMethod resolves button handler names
 * to methods of this class by reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class MenuTicketDispenseValues : AdjustablesMenu
{
	protected override void Awake()
	{
		base.Awake();

		// Each ItemButton takes a display label, an object name, help text, a handler name, a
		// value type and a string naming the Adjustables field it edits, followed by three numbers
		// and a default taken from AdjustableDefaults.
		menu = new List<AdjustablesItem>()
		{
			new ItemLabel("Ticket Dispense Values", "DispenseTicketsLabel", string.Empty, string.Empty, AdjustablesItem.Type.NONE, string.Empty),
			new ItemDivider(),
			new ItemButton("Tickets Per Spare", "TicketsPerSpareButton", "Number of tickets dispensed when the player gets a spare.", string.Empty, AdjustablesItem.Type.INT, "Adjustables.ticketsPerSpare", 1, 0, 500, AdjustableDefaults.DefaultTicketsSpare),
			new ItemButton("Tickets Per Strike", "TicketsPerStrikeButton", "Number of tickets dispensed when the player gets a strike.", string.Empty, AdjustablesItem.Type.INT, "Adjustables.ticketsPerStrike", 1, 0, 500, AdjustableDefaults.DefaultTicketsStrike),
			new ItemButton("Tickets Red Pin Strike", "TicketsPerRedPinStrikeButton", "Number of tickets dispensed when the player gets a strike when the head pin is red.", string.Empty, AdjustablesItem.Type.INT, "Adjustables.ticketsPerRedPinStrike", 1, 0, 500, AdjustableDefaults.DefaultTicketsRedPinStrike),
			new ItemButton("Tickets Beer Frame Strike", "TicketsPerBeerFrameStrikeButton", "Number of tickets dispensed when the player gets a strike during the Beer Frame.", string.Empty, AdjustablesItem.Type.INT, "Adjustables.ticketsPerBeerFrameStrike", 1, 0, 500, AdjustableDefaults.DefaultTicketsBeerFrameStrike),
			new ItemButton("Tickets Turkey", "TicketsTurkeyButton", "Number of tickets dispensed when the player gets a Turkey.", string.Empty, AdjustablesItem.Type.INT, "Adjustables.ticketsPerTurkey", 1, 0, 500, AdjustableDefaults.DefaultTicketsTurkey),
			new ItemButton("Tickets Score 0-100", "TicketsUnder100Game", "Number of tickets dispensed when the player has a final score of 0-100", string.Empty, AdjustablesItem.Type.INT, "Adjustables.ticketsPerUnder100Game", 1, 0, 500, AdjustableDefaults.DefaultTicketsUnder100),
			new ItemButton("Tickets Score 100-199", "TicketsPer100Game", "Number of tickets dispensed when the player has a final score of 100-199", string.Empty, AdjustablesItem.Type.INT, "Adjustables.ticketsPer100Game", 1, 0, 500, AdjustableDefaults.DefaultTickets100Game),
			new ItemButton("Tickets Score 200-249", "TicketsPer200Game", "Number of tickets dispensed when the player has a final score of 200-249", string.Empty, AdjustablesItem.Type.INT, "Adjustables.ticketsPer200Game", 1, 0, 500, AdjustableDefaults.DefaultTickets200Game),
			new ItemButton("Tickets Score 250-299", "TicketsPer250Game", "Number of tickets dispensed when the player has a final score of 250-299", string.Empty, AdjustablesItem.Type.INT, "Adjustables.ticketsPer250Game", 1, 0, 500, AdjustableDefaults.DefaultTickets250Game),
			new ItemButton("Tickets For 300 Game", "TicketsPer300Game", "Number of tickets dispensed when the player bowls a 300 game", string.Empty, AdjustablesItem.Type.INT, "Adjustables.ticketsPer300Game", 1, 0, 1000, AdjustableDefaults.DefaultTickets300Game),
			new ItemDivider(),
			new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack", AdjustablesItem.Type.NONE, string.Empty),
		};
	}

	public override void CreateMenu()
	{
		base.CreateMenu();

		//If E-Tickets and auto tickets are on
		if (Adjustables.eTicketsUsed == 1 && Adjustables.autoTickets > 0)
		{
			messageLeft.gameObject.SetActive(true);
			messageLeft.text = "If E-Tickets are on, and Auto Tickets are set to a value greater than Zero, tickets will not be paid out for any of these events.";
		}
	}

	/// <summary>
	/// Type.GetMethod returns null when this type has no public method with the given name, so
	/// every handler string in the menu list needs a matching public method here.
	/// </summary>
	public override MethodInfo CreateMethod(string memberName)
	{
		return typeof(MenuTicketDispenseValues).GetMethod(memberName);
	}

	public void OnBack()
	{
		AdjustablesManager.instance.GoBack();
	}
}
