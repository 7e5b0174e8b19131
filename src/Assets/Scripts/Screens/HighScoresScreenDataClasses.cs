/*
 * Holds high-score entries in memory and on disk. HighScoreEntry carries initials, score,
 * character name and date, and reads and writes itself with BinaryReader and BinaryWriter.
 * HighScores keeps entries in descending score order with 300 games placed first, trims the list
 * to its maximum, and saves or loads it as an Int32 count followed by each entry's fields.
 */
using System;
using System.Collections.Generic;
using System.IO;

//========================================================================================
public class HighScoreEntry
{
	string playerInitials;
	int score;
	string characterName;
	DateTime date;
	/// <summary>
	/// DateTime.ToBinary form, which keeps the DateTimeKind so that FromBinary restores the same
	/// value.
	/// </summary>
	long binaryDate;

	//----------------------------------------------------------------------------------------
	public HighScoreEntry()
	{
		
	}

	//----------------------------------------------------------------------------------------
	public HighScoreEntry( string playerName, int score, string charName )
	{
		playerInitials = playerName;
		this.score = score;
		characterName = charName;
		// A new score is stamped with the local time it was created.
		date = System.DateTime.Now;
		binaryDate = date.ToBinary();
	}

	//----------------------------------------------------------------------------------------
	public HighScoreEntry( string playerName, string charName, DateTime date )
	{
		playerInitials = playerName;
		// This overload is for perfect games: the score is fixed at 300 and the caller supplies
		// the date.
		score = 300;
		characterName = charName;
		this.date = date;
		binaryDate = date.ToBinary();
	}

	//----------------------------------------------------------------------------------------
	public void ReadFromFile ( BinaryReader binaryReader )
	{
		// Field order must match WriteToFile: string, Int32, string, Int64. BinaryWriter writes
		// each string with a length prefix.
		playerInitials = binaryReader.ReadString();
		score = binaryReader.ReadInt32();
		characterName = binaryReader.ReadString();
		binaryDate = binaryReader.ReadInt64();
		date = DateTime.FromBinary(binaryDate);
	}

	//----------------------------------------------------------------------------------------
	public void WriteToFile ( BinaryWriter binaryWriter )
	{
		binaryWriter.Write(playerInitials);
		binaryWriter.Write(score);
		binaryWriter.Write(characterName);
		// Recomputed from date just before writing so the stored value matches the current date
		// field.
		binaryDate = date.ToBinary();
		binaryWriter.Write(binaryDate);
	}

	//----------------------------------------------------------------------------------------
	public string PlayerInitials {
		get { return playerInitials; }
	}

	//----------------------------------------------------------------------------------------
	public int Score {
		get {return score; }
	}

	//----------------------------------------------------------------------------------------
	public string CharacterName {
		get {return characterName; }
	}

	//----------------------------------------------------------------------------------------
	public DateTime Date {
		get { return date; }
	}
}

//========================================================================================
public class HighScores
{
	/// <summary>
	/// Returned by GetRank when no entry has the given initials.
	/// </summary>
	public static int InvalidRank = -1;

	List<HighScoreEntry> entries;
	int maxEntries;
	string highScoresFileName;

	//----------------------------------------------------------------------------------------
	public HighScores( string fileName, int maxNumEntries )
	{
		highScoresFileName = fileName;
		maxEntries = maxNumEntries;
		entries = new List<HighScoreEntry>();
	}

	//----------------------------------------------------------------------------------------
	public HighScores( HighScores highScores )
	{
		entries = new List<HighScoreEntry>();
		highScoresFileName = highScores.GetFileName();
		maxEntries = highScores.GetMaxEntries();

		for( int i = 0; i < highScores.GetNumberEntries(); ++i )
		{
			HighScoreEntry entry = highScores.GetEntry(i);
			// New entry objects are created rather than sharing the source list's instances.
			HighScoreEntry deepEntry = new HighScoreEntry(entry.PlayerInitials, entry.Score, entry.CharacterName);
			entries.Add(deepEntry);
		}
	}

	//----------------------------------------------------------------------------------------
	public int AddEntry( HighScoreEntry entryToAdd )
	{
		int rank = 0;
		// Scores of 300 or more skip the search and go to rank 0. Other scores go before the first
		// entry they match or beat, so ties rank ahead of existing equal scores; adding 200 to
		// [250, 200, 150] returns 1.
		if( entryToAdd.Score < 300 )
		{
			for( ; rank < entries.Count; ++rank )
			{
				if( entryToAdd.Score >= entries[rank].Score )
				{
					break;
				}
			}
		}

		entries.Insert( rank, entryToAdd );
		// When the list is over capacity, its last entry is dropped. If that entry is the one just
		// added, the returned rank equals maxEntries: adding 100 to a full three-entry [250, 200,
		// 150] returns 3, and the entry is not kept.
		if( entries.Count > maxEntries )
		{
			entries.RemoveAt( entries.Count - 1 );
		}
		return rank;
	}

	//----------------------------------------------------------------------------------------
	public int GetRank( string name )
	{
		int rank = InvalidRank;

		// The first match wins, so with duplicate initials the higher-ranked entry is reported.
		for( int i = 0; i < entries.Count; ++i )
		{
			if( entries[i].PlayerInitials == name )
			{
				rank = i;
				break;
			}
		}

		return rank;
	}

	//----------------------------------------------------------------------------------------
	public HighScoreEntry GetEntry ( int index )
	{
		HighScoreEntry entry = null;

		// An index at or beyond the count returns null.
		if( index < entries.Count )
		{
			entry = entries[index];
		}

		return entry;
	}

	//----------------------------------------------------------------------------------------
	public void Save()
	{
		// FileMode.Create replaces any existing file.
		using(BinaryWriter binaryWriter = new BinaryWriter(File.Open(highScoresFileName, FileMode.Create )))
		{
			binaryWriter.Write(entries.Count);

			foreach( HighScoreEntry entry in entries )
			{
				entry.WriteToFile(binaryWriter);
			}
		}
	}

	//----------------------------------------------------------------------------------------
	public void Load()
	{
		if( File.Exists(highScoresFileName))
		{
			using( BinaryReader binaryReader = new BinaryReader(File.Open(highScoresFileName, FileMode.Open)) )
			{
				// Loaded entries are appended to the current list without clearing it and without
				// applying maxEntries.
				int numberOfEntries = binaryReader.ReadInt32();
				for( int i = 0; i < numberOfEntries; ++i )
				{
					HighScoreEntry scoreEntry = new HighScoreEntry();
					scoreEntry.ReadFromFile(binaryReader);
					entries.Add(scoreEntry);
				}
			}
		}
	}

	//----------------------------------------------------------------------------------------
	public void Clear()
	{
		// Removes the saved file as well as the in-memory entries.
		if( File.Exists( highScoresFileName ) )
		{
			File.Delete( highScoresFileName);
		}

		entries.Clear();
	}

	//----------------------------------------------------------------------------------------
	public int GetMaxEntries()
	{
		return maxEntries;
	}

	//----------------------------------------------------------------------------------------
	public int GetNumberEntries()
	{
		return entries.Count;
	}

	//----------------------------------------------------------------------------------------
	public string GetFileName()
	{
		return highScoresFileName;
	}

	//----------------------------------------------------------------------------------------
	public int GetLowestScore()
	{
		int score = 0;

		// An empty list reports 0.
		if( entries.Count > 0 )
		{
			score = entries[entries.Count - 1].Score;
		}

		return score;
	}
	
}
