using System.IO;

// The bracket of a 4 or 8 player tournament, played two bowlers at a time.
// Rounds count from 1 (the final is round GetNumberOfRounds()); games count from 0 within a round.
// Game g of a round is bowled by the round's players 2g and 2g+1; its winner is player g of the next round,
// and the winner of the final is the one player of round GetNumberOfRounds() + 1, the champion.
// The results of the last finished tournament of each size are kept in a work file in the current folder.
public class TournamentManager
{
	private const int NoScore = -1;

	private static TournamentManager instance;

	private int numPlayers;
	private int numRounds;
	private TournamentPlayer[][] players;	// [round - 1][player], the last one holding the champion
	private int[][] scores;					// the score each player bowled in that round
	private int currentRound;
	private int currentGame;

	public static TournamentManager Instance
	{
		get
		{
			if ( instance == null )
			{
				instance = new TournamentManager();
			}
			return instance;
		}
	}

	public int GetCurrentRound()
	{
		StartIfNewTournament();
		return currentRound;
	}

	public int GetCurrentGame()
	{
		StartIfNewTournament();
		return currentGame;
	}

	public int GetNumberOfRounds()
	{
		return numRounds;
	}

	public int GetNumPlayers()
	{
		StartIfNewTournament();
		return numPlayers;
	}

	public TournamentPlayer GetPlayer( int round, int game, int idx )
	{
		return players[round - 1][game * 2 + idx];
	}

	// The score the player bowled in that round's game, or -1 if it has not been bowled yet.
	public int GetScore( int round, int game, int idx )
	{
		return scores[round - 1][game * 2 + idx];
	}

	public bool IsTournamentOver()
	{
		return players != null && players[numRounds][0] != null;
	}

	// Records the scores of the game just bowled and moves the higher score on (the first bowler on a tie).
	public void GameCompleted( Bowling game )
	{
		int first = currentGame * 2;
		int[] roundScores = scores[currentRound - 1];
		roundScores[first] = game.GetPlayer( 0 ).GetScore();
		roundScores[first + 1] = game.GetPlayer( 1 ).GetScore();

		int winner = ( roundScores[first + 1] > roundScores[first] ) ? ( first + 1 ) : ( first );
		players[currentRound][currentGame] = players[currentRound - 1][winner];
	}

	public void AdvanceToNextGame()
	{
		++currentGame;
		if ( currentGame * 2 >= players[currentRound - 1].Length )
		{
			++currentRound;
			currentGame = 0;
		}
	}

	public void SaveTournamentResults()
	{
		using ( BinaryWriter binaryWriter = new BinaryWriter( File.Open( ResultsFileName( numPlayers ), FileMode.Create ) ) )
		{
			binaryWriter.Write( numPlayers );
			for ( int round = 0; round <= numRounds; ++round )
			{
				for ( int i = 0; i < players[round].Length; ++i )
				{
					TournamentPlayer player = players[round][i];
					string initials = ( player != null ) ? player.GetName() : string.Empty;
					string characterName = ( player != null ) ? player.GetBowlerData().CharacterName : string.Empty;
					new HighScoreEntry( initials, scores[round][i], characterName ).WriteToFile( binaryWriter );
				}
			}
		}
	}

	// Makes the saved results of the last tournament of that size the bracket; false if there are none.
	public bool LoadTournamentResults( int numPlayersInBracket )
	{
		string fileName = ResultsFileName( numPlayersInBracket );
		if ( !File.Exists( fileName ) )
		{
			return false;
		}

		using ( BinaryReader binaryReader = new BinaryReader( File.Open( fileName, FileMode.Open ) ) )
		{
			CreateBracket( binaryReader.ReadInt32() );
			for ( int round = 0; round <= numRounds; ++round )
			{
				for ( int i = 0; i < players[round].Length; ++i )
				{
					HighScoreEntry entry = new HighScoreEntry();
					entry.ReadFromFile( binaryReader );
					if ( entry.CharacterName != string.Empty )
					{
						BowlerData bowlerData = new BowlerData( BowlerData.GetCharacter( entry.CharacterName ), BowlerData.ThrowArm.RIGHT );
						players[round][i] = new TournamentPlayer( bowlerData, entry.PlayerInitials );
					}
					scores[round][i] = entry.Score;
				}
			}
		}
		currentRound = numRounds;
		return true;
	}

	public bool AreTournamentResultsSaved()
	{
		return File.Exists( ResultsFileName( 4 ) ) || File.Exists( ResultsFileName( 8 ) );
	}

	public void RemoveResults()
	{
		File.Delete( ResultsFileName( 4 ) );
		File.Delete( ResultsFileName( 8 ) );
	}

	// A new tournament begins when the game (its first bracket, or its first game) asks with bowlers that the menus
	// picked anew (the menus make new BowlerData for every selection); until then the bracket in play (or loaded) is kept.
	private void StartIfNewTournament()
	{
		if ( !Settings.Instance.IsTournament || players != null && players[0][0] != null && players[0][0].GetBowlerData() == Settings.Instance.GetBowlerData( 0 ) )
		{
			return;
		}

		CreateBracket( Settings.Instance.NumTournamentPlayers );
		for ( int i = 0; i < numPlayers; ++i )
		{
			players[0][i] = new TournamentPlayer( Settings.Instance.GetBowlerData( i ), Settings.Instance.GetTournamentInitials( i ) );
		}
	}

	private void CreateBracket( int numPlayersInBracket )
	{
		numPlayers = numPlayersInBracket;
		numRounds = 0;
		while ( ( 1 << numRounds ) < numPlayers )
		{
			++numRounds;
		}

		players = new TournamentPlayer[numRounds + 1][];
		scores = new int[numRounds + 1][];
		for ( int round = 0; round <= numRounds; ++round )
		{
			players[round] = new TournamentPlayer[numPlayers >> round];
			scores[round] = new int[numPlayers >> round];
			for ( int i = 0; i < scores[round].Length; ++i )
			{
				scores[round][i] = NoScore;
			}
		}

		currentRound = 1;
		currentGame = 0;
	}

	private string ResultsFileName( int numPlayersInBracket )
	{
		return string.Format( "TournamentResults{0}", numPlayersInBracket );
	}
}
