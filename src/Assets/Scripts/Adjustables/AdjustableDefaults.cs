/*
 * Factory ticket settings that Adjustables.Clear copies into its ticket fields when not in home
 * mode; the dispense and tracking flags use 0 for off and 1 for on.
 */
using UnityEngine;

public class AdjustableDefaults {
	public const int DefaultDispenseTickets = 0; // 0=off
	public const int DefaultTicketValue = 100; // penny
	public const int DefaultTicketsPerTicket = 1;
	public const int DefaultEchoTicketRunTime = 30;
	public const int DefaultEchoTicketWaitTime = 30;
	public const int DefaultTrackTicketsDispensing = 1; // 0=off
	public const int DefaultTicketsSpare = 5;
	public const int DefaultTicketsStrike = 10;
	public const int DefaultTicketsRedPinStrike = 20;
	public const int DefaultTicketsBeerFrameStrike = 20;
	public const int DefaultTicketsTurkey = 30;
	public const int DefaultTicketsUnder100 = 1;
	public const int DefaultTickets100Game = 5;
	public const int DefaultTickets200Game = 30;
	public const int DefaultTickets250Game = 50;
	public const int DefaultTickets300Game = 250;

}
