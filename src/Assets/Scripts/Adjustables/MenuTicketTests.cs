/*
 * Builds an operator test menu whose buttons dispense a fixed 1, 5 or 10 tickets from either of
 * two ticket spitters. Each handler name in Awake is resolved by CreateMethod to one of the public
 * handlers below. Each handler fetches the TicketManager from the AppManager object and calls
 * Dispense with a count and a spitter index.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class MenuTicketTests : AdjustablesMenu
{
	protected override void Awake()
	{
		base.Awake();

		menu = new List<AdjustablesItem>()
		{
			new ItemLabel("Ticket Tests", "Title", string.Empty, string.Empty, AdjustablesItem.Type.NONE, string.Empty),
			new ItemDivider(),
			new ItemButton("Spitter 1 Dispense 1 Ticket", "TestS1T1Button", "Dispense 1 ticket from Ticket Spitter 1.", "OnSpitterTest1_1", AdjustablesItem.Type.NONE, string.Empty),
			new ItemButton("Spitter 1 Dispense 5 Tickets", "TestS1T5Button", "Dispense 5 tickets from Ticket Spitter 1.", "OnSpitterTest1_5", AdjustablesItem.Type.NONE, string.Empty),
			new ItemButton("Spitter 1 Dispense 10 Tickets", "TestS1T10Button", "Dispense 10 tickets from Ticket Spitter 1.", "OnSpitterTest1_10", AdjustablesItem.Type.NONE, string.Empty),
			new ItemButton("Spitter 2 Dispense 1 Ticket", "TestS2T1Button", "Dispense 1 ticket from Ticket Spitter 2.", "OnSpitterTest2_1", AdjustablesItem.Type.NONE, string.Empty),
			new ItemButton("Spitter 2 Dispense 5 Tickets", "TestS2T1Button", "Dispense 5 tickets from Ticket Spitter 2.", "OnSpitterTest2_5", AdjustablesItem.Type.NONE, string.Empty),
			new ItemButton("Spitter 2 Dispense 10 Tickets", "TestS2T1Button", "Dispense 10 tickets from Ticket Spitter 2.", "OnSpitterTest2_10", AdjustablesItem.Type.NONE, string.Empty),
			new ItemDivider(),
			new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack", AdjustablesItem.Type.NONE, string.Empty),
		};
	}

	/// <summary>
	/// Handler strings such as OnSpitterTest2_5 must match these method names exactly, because the
	/// lookup is by name on this type.
	/// </summary>
	public override MethodInfo CreateMethod(string memberName)
	{
		return typeof(MenuTicketTests).GetMethod(memberName);
	}

	public void OnSpitterTest1_1()
	{
		// GameObject.Find returns null when no active object is named AppManager, and GetComponent
		// then throws. The lookup is repeated on every press rather than cached.
		TicketManager ticketManager = GameObject.Find("AppManager").GetComponent<TicketManager>();

		// The second argument is the spitter index: 0 for Spitter 1 here, and 1 for Spitter 2 in
		// the handlers further down.
		ticketManager.Dispense(1, 0);
	}
	public void OnSpitterTest1_5()
	{
		TicketManager ticketManager = GameObject.Find("AppManager").GetComponent<TicketManager>();

		ticketManager.Dispense(5, 0);
	}
	public void OnSpitterTest1_10()
	{
		TicketManager ticketManager = GameObject.Find("AppManager").GetComponent<TicketManager>();

		ticketManager.Dispense(10, 0);
	}
	public void OnSpitterTest2_1()
	{
		TicketManager ticketManager = GameObject.Find("AppManager").GetComponent<TicketManager>();

		ticketManager.Dispense(1, 1);
	}
	public void OnSpitterTest2_5()
	{
		TicketManager ticketManager = GameObject.Find("AppManager").GetComponent<TicketManager>();

		ticketManager.Dispense(5, 1);
	}
	public void OnSpitterTest2_10()
	{
		TicketManager ticketManager = GameObject.Find("AppManager").GetComponent<TicketManager>();

		ticketManager.Dispense(10, 1);
	}

	public void OnBack()
	{
		AdjustablesManager.instance.GoBack();
	}
}
