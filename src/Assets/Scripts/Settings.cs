/*
 * Holds a single, lazily created instance of the chosen settings: bowler data and tournament
 * initials in eight slots each, player counts, attract-game flags, and two lists of table rows to
 * highlight. Highlights are kept as row indexes and shifted as new rows are inserted, so they keep
 * pointing at the same entries; ClearHighScoreHighlights empties both lists. Family mode and debug
 * build are not stored but read on each access from the hardware settings and the editor flag.
 */
using System.Collections.Generic;
using UnityEngine;

// The choices made in the menus and the attract game, carried from scene to scene.
public class Settings
{
	public enum Graphics
	{
		STRIKE,
		SPARE,
		TRANSITION,
		TURKEY,
		TOURN_CHAMP,
		BEER_FRAME_STRIKE,
		RED_PIN_STRIKE
	};

	public enum PlayersSettings
	{
		ONE_PLAYER,
		TWO_PLAYERS,
		THREE_PLAYERS,
		FOUR_PLAYERS
	};

	/// <summary>
	/// Bowler and tournament-initials indexes run from 0 to 7; anything outside that range throws
	/// when the array is indexed.
	/// </summary>
	private const int MaxBowlers = 8;

	private static Settings instance;

	private BowlerData[] bowlers = new BowlerData[MaxBowlers];
	private string[] tournamentInitials = new string[MaxBowlers];
	private List<int> highScoreHighlights = new List<int>();
	private List<int> club300Highlights = new List<int>();
	private bool attractGame;
	private int attractGameNumPlayers;
	private int attractModeIndex;
	private int numPlayers = 1;
	private int numTournamentPlayers = 4;

	public static Settings Instance
	{
		get
		{
			if ( instance == null )
			{
				instance = new Settings();
			}
			return instance;
		}
	}

	public bool IsTournament { get; set; }

	public int NumPlayers
	{
		get { return numPlayers; }
		set { numPlayers = value; }
	}

	public int NumTournamentPlayers
	{
		get { return numTournamentPlayers; }
		set { numTournamentPlayers = value; }
	}

	public int MaxPlayers
	{
		// FOUR_PLAYERS is 3, so MaxPlayers is 4, separate from the eight bowler slots.
		get { return (int)PlayersSettings.FOUR_PLAYERS + 1; }
	}

	public bool FamilyMode
	{
		get { return HardwareSettings.IsFamilyMode(); }
	}

	public bool DebugBuild
	{
		get { return Application.isEditor; }
	}

	public int AttractGameNumPlayers
	{
		get { return attractGameNumPlayers; }
	}

	public int AttractModeIndex
	{
		get { return attractModeIndex; }
	}

	public bool IsAttractGame()
	{
		return attractGame;
	}

	public void StartAttractBowling( int numBowlers, int modeIndex )
	{
		attractGame = true;
		attractGameNumPlayers = numBowlers;
		attractModeIndex = modeIndex;
	}

	// Every way out of an attract game comes here: the AI it switched on goes back to the operator's setting
	public void EndAttractBowling()
	{
		if ( attractGame )
		{
			// The lookup happens only while an attract game is on; the flag is cleared either way.
			GameObject.Find( "StartScene" ).GetComponent<AIPlayer>().DeActivate();
		}
		attractGame = false;
	}

	public BowlerData GetBowlerData( int index )
	{
		return bowlers[index];
	}

	public void SetBowler( int index, BowlerData.Character character )
	{
		// Every bowler set here throws right-handed, and setting a slot again replaces it with a
		// new object.
		bowlers[index] = new BowlerData( character, BowlerData.ThrowArm.RIGHT );
	}

	public void ClearBowlerData()
	{
		for ( int i = 0; i < MaxBowlers; i++ )
		{
			bowlers[i] = null;
		}
	}

	public void SetTournamentInitials( int index, string initials )
	{
		tournamentInitials[index] = initials;
	}

	public string GetTournamentInitials( int index )
	{
		return tournamentInitials[index];
	}

	public bool IsHighScoreHighlighted( int index )
	{
		return highScoreHighlights.Contains( index );
	}

	public bool IsClub300Highlighted( int index )
	{
		return club300Highlights.Contains( index );
	}

	public void ClearHighScoreHighlights()
	{
		highScoreHighlights.Clear();
		club300Highlights.Clear();
	}

	public void AddHighScoreHighlight( int index )
	{
		AddHighlight( highScoreHighlights, index );
	}

	public void AddClub300Highlight( int index )
	{
		AddHighlight( club300Highlights, index );
	}

	// A new entry at index moves the entries from there (and their highlights) down one place
	private static void AddHighlight( List<int> highlights, int index )
	{
		// For example, highlights [2, 5] and a new entry at 3 become [2, 6, 3]; a new entry at 2
		// gives [3, 6, 2], because an equal index moves down as well.
		for ( int i = 0; i < highlights.Count; i++ )
		{
			if ( highlights[i] >= index )
			{
				highlights[i]++;
			}
		}
		highlights.Add( index );
	}
}
