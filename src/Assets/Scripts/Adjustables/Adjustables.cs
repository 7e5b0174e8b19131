/*
 * Operator settings held as static int fields, mostly 0/1 flags and amounts in cents, grouped by
 * topic. They are passed by type to the base-class helpers, which load and save them under the
 * name "Adjustables". AdjustablesItem reads and writes them by field name through reflection and
 * saves after every change. The static constructor runs on first access: it sets defaults, applies
 * stored values, then writes the result back. Home mode forces prices to zero and free play on.
 */
using UnityEngine;

public class Adjustables : AuditAdjustablesBase
{
	//NOTE: Adding a new public var?  Be sure to check Clear and Load functions below


	//MONEY
	public static int coin1; //in cents
	public static int coin2; //in cents
	public static int dba; //in cents
	public static int pricePerPlay; //in cents
	public static int priceThreeFrame; //in cents
	public static int price4PlayerTournament; //in cents
	public static int price8PlayerTournament; //in cents

	//SOUND
	public static int volume; //0-100
	public static int attractVolume; //0-100

	//GAME
	public static int showFPS; //0=off, 1=on
	public static int showFPS2; //0=off, 1=on
	public static int swipeCardOn; //0=off, 1=on
	public static int freePlayOn; //0=off, 1=on

	//PRINTING
	public static int cardSpitterEnabled; //0=off, 1=on

	public static int printerEnabled; //0=off, 1=on

	public static int printedAchievementScore1;
	public static int printedAchievementScore2;
	public static int printedAchievementScore3;

	public static int redPinAlwaysPrint; //0=off, 1=on

	//TICKETS
	public static int dispenseTickets; //0=off, 1=on
	public static int ticketValue;
	public static int ticketsPerTicket;
	public static int echoTicketRunTime;
	public static int echoTicketWaitTime;
	public static int trackTicketsDispensing; //0=off, 1=on
	public static int eTicketsUsed; //0=off, 1=on
	public static int mercyTicket; //0=off, 1=on
	public static int autoTickets; //0=off, 1=on
	public static int ticketsPerSpare;
	public static int ticketsPerStrike;
	public static int ticketsPerRedPinStrike;
	public static int ticketsPerBeerFrameStrike;
	public static int ticketsPerTurkey;
	public static int ticketsPerUnder100Game;
	public static int ticketsPer100Game;
	public static int ticketsPer200Game;
	public static int ticketsPer250Game;
	public static int ticketsPer300Game;

	//ADULT GAME
	public static int adultGameOn;
	public static int adultModeTimes;
	public static int adultModeStartTime;
	public static int adultModeEndTime;
	public static int numConsecutiveStrikesForNudeBowl;

	//TIME OUT
	public static int timeoutsEnabled; //0=off, 1=on
	public static int timeOutSecondsMenus;
	public static int timeOutSecondsGame;

	//MODES
	public static int redPinGame; //0=off, 1=on
	public static int threeFrameGame; //0=off, 1=on

	public static int proMode; //0=off, 1=on
	public static int startFrame;
	public static int tournaments;

	public static int onePlayerGameOnly; //0=off, 1=on

	public static int displayPointsNotTickets; //0=off, 1=on

	public static int bowlerDirectionalThrow;

	//AI PLAYER
	public static int aiPlayer; //0=off, 1=on

	//OTHER
	public static int alwaysReplay; //0=off, 1=on
	public static int overheadReplay; //0=off, 1=on
	public static int useLaneLeftRightMarker; //0=off, 1=on
	public static int hookOneStep; //0=off, 1=on
	public static int debugMessages; //0=off, 1=on

	/// <summary>
	/// Defaults come first so that stored values can replace them, and the save afterwards writes
	/// the merged set back.
	/// </summary>
	static Adjustables()
	{
		Clear();
		Load();
		Save();
	}

	/// <summary>
	/// The home overrides are applied after loading, so stored prices, printing or ticket values
	/// can never take effect on a home unit.
	/// </summary>
	public static void Load()
	{
		LoadData("Adjustables", typeof(Adjustables));

		//for HOME
		if(HardwareSettings.IsHomeMode())
		{
			pricePerPlay = 0;
			priceThreeFrame = 0;
			price4PlayerTournament = 0;
			price8PlayerTournament = 0;
			showFPS = 0;
			showFPS2 = 0;
			swipeCardOn = 0;
			freePlayOn = 1;
			cardSpitterEnabled = 0;
			printerEnabled = 0;
			redPinAlwaysPrint = 0;
			dispenseTickets = 0;
			trackTicketsDispensing = 0;
			eTicketsUsed = 0;
			mercyTicket = 0;
			autoTickets = 0;
		}
	}

	public static void Save()
	{
		SaveData("Adjustables", StringToSave(typeof(Adjustables)));
	}

	public static void Clear()
	{
		// After the reset by type, the home branch sets only sound and free play, while the branch
		// for other units sets coin, price and sound defaults.
		Clear(typeof(Adjustables));

		//SOUND
		//Home
		if(HardwareSettings.IsHomeMode())
		{
			volume = 10;
			attractVolume = 10;
			freePlayOn = 1;
		}

		else
		{
			// Coin values and prices are in cents. For example, 25 is one 25-cent coin and
			// pricePerPlay 100 is one dollar, matching the currency display in AdjustablesItem.
			coin1 = 25;
			coin2 = 25;
			dba = 100;
			pricePerPlay = 100;
			priceThreeFrame = 100;
			price4PlayerTournament = 400;
			price8PlayerTournament = 800;

			volume = 85;
			attractVolume = 25;

			swipeCardOn = 0;
			freePlayOn = 0;
		}

		//MODES
		adultGameOn = 0;
		adultModeTimes = 0;
		adultModeStartTime = 1700;
		adultModeEndTime = 500;

		threeFrameGame = 0;

		numConsecutiveStrikesForNudeBowl = 2;

		timeoutsEnabled = 1;
		timeOutSecondsMenus = 30;
		timeOutSecondsGame = 45;

		redPinGame = 0;

		// Printing and ticket defaults are written only for units not in home mode; the tickets
		// come from AdjustableDefaults.
		if(!HardwareSettings.IsHomeMode())
		{
			//PRINTING
			cardSpitterEnabled = 0;
			printerEnabled = 0;
			printedAchievementScore1 = 300;
			printedAchievementScore2 = 250;
			printedAchievementScore3 = 200;
			redPinAlwaysPrint = 0;

			//TICKETS
			dispenseTickets = AdjustableDefaults.DefaultDispenseTickets;
			ticketValue = AdjustableDefaults.DefaultTicketValue;
			ticketsPerTicket = AdjustableDefaults.DefaultTicketsPerTicket;
			echoTicketRunTime = AdjustableDefaults.DefaultEchoTicketRunTime;
			echoTicketWaitTime = AdjustableDefaults.DefaultEchoTicketWaitTime;
			trackTicketsDispensing = AdjustableDefaults.DefaultTrackTicketsDispensing;
			eTicketsUsed = 0;
			mercyTicket = 1;
			autoTickets = 0;
			ticketsPerSpare = AdjustableDefaults.DefaultTicketsSpare;
			ticketsPerStrike = AdjustableDefaults.DefaultTicketsStrike;
			ticketsPerRedPinStrike = AdjustableDefaults.DefaultTicketsRedPinStrike;
			ticketsPerBeerFrameStrike = AdjustableDefaults.DefaultTicketsBeerFrameStrike;
			ticketsPerTurkey = AdjustableDefaults.DefaultTicketsTurkey;
			ticketsPerUnder100Game = AdjustableDefaults.DefaultTicketsUnder100;
			ticketsPer100Game = AdjustableDefaults.DefaultTickets100Game;
			ticketsPer200Game = AdjustableDefaults.DefaultTickets200Game;
			ticketsPer250Game = AdjustableDefaults.DefaultTickets250Game;
			ticketsPer300Game = AdjustableDefaults.DefaultTickets300Game;
		}

		//GAME
		proMode = 1;

		startFrame = 1;
		tournaments = 1;

		onePlayerGameOnly = 0;

		if(!HardwareSettings.IsHomeMode())
		{
			// Left unchanged in home mode.
			displayPointsNotTickets = 0;
		}

		bowlerDirectionalThrow = 1;
		// Keeps the AI player off by default; AIPlayer then falls back to its own ini file.
		aiPlayer = 0;

		//OTHER
		alwaysReplay = 0;
		overheadReplay = 0;

		useLaneLeftRightMarker = 1;
		hookOneStep = 0;
		debugMessages = 0;
	}
}
