using System;

// Keeps the high-score table and the Club 300 list, each saved in its own work file in the current folder.
public class HighScoresManager
{
	private const int MaxHighScores = 20;
	private const int MaxClub300Scores = 50;

	private static HighScoresManager instance;

	private HighScores highScores;
	private HighScores club300Scores;

	public static HighScoresManager Instance
	{
		get
		{
			if ( instance == null )
			{
				instance = new HighScoresManager();
			}
			return instance;
		}
	}

	private HighScoresManager()
	{
		highScores = new HighScores( "HighScores", MaxHighScores );
		highScores.Load();
		club300Scores = new HighScores( "Club300Scores", MaxClub300Scores );
		club300Scores.Load();
	}

	public HighScores GetHighScores()
	{
		return highScores;
	}

	public HighScores Get300Scores()
	{
		return club300Scores;
	}

	public int GetHighScoresCount()
	{
		return highScores.GetNumberEntries();
	}

	public int Get300ClubCount()
	{
		return club300Scores.GetNumberEntries();
	}

	// Adds a finished game to the table and saves it; returns its rank, or HighScores.InvalidRank if it did not make the table.
	public int AddHighScore( string initials, int score, string characterName )
	{
		int rank = highScores.AddEntry( new HighScoreEntry( initials, score, characterName ) );
		highScores.Save();
		return ( rank < highScores.GetMaxEntries() ) ? rank : HighScores.InvalidRank;
	}

	// Adds a 300 game to the Club 300 list (newest first) and saves it; returns its rank.
	public int Add300Score( string initials, string characterName )
	{
		int rank = club300Scores.AddEntry( new HighScoreEntry( initials, characterName, DateTime.Now ) );
		club300Scores.Save();
		return rank;
	}

	public void ClearHighScores()
	{
		highScores.Clear();
	}

	public void Clear300HighScores()
	{
		club300Scores.Clear();
	}
}
