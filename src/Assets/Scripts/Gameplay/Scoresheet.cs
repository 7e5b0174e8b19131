using System;
using System.Collections.Generic;

// One bowler's ten-pin game. Frames are numbered from 0, as Player and Bowling number them;
// the last frame (numFrames - 1) takes a third throw after a strike or a spare.
public class Scoresheet
{
	// Pin layout, index 0 = head pin (Lane's Pin01..Pin10): rows 1 / 2 3 / 4 5 6 / 7 8 9 10.
	// pinX is the place across the lane in half pin spacings.
	private static readonly int[] pinRow = { 0, 1, 1, 2, 2, 2, 3, 3, 3, 3 };
	private static readonly int[] pinX = { 0, -1, 1, -2, 0, 2, -3, -1, 1, 3 };

	private List<ThrowResult>[] frames;

	public Scoresheet( int numFrames )
	{
		frames = new List<ThrowResult>[numFrames];
		for ( int i = 0; i < numFrames; i++ )
		{
			frames[i] = new List<ThrowResult>( );
		}
	}

	public void Clear( )
	{
		foreach ( List<ThrowResult> frame in frames )
		{
			frame.Clear( );
		}
	}

	// pinsDown: pins knocked by this throw alone; pinStatus: the ten pins after it, 1 standing and 0 down
	public void AddThrow( int frameNum, int pinsDown, List<int> pinStatus, bool redPinFront )
	{
		// Throws for frames out of range are dropped without notice.
		if ( frameNum >= 0 && frameNum < frames.Length )
		{
			frames[frameNum].Add( new ThrowResult( pinsDown, pinStatus, redPinFront ) );
		}
	}

	public List<ThrowResult> GetThrowResultsForFrame( int frameNum )
	{
		// A copy, so callers can't change the sheet through it.
		return new List<ThrowResult>( Throws( frameNum ) );
	}

	// Running total up to and including frameNum, or -1 while it can't be known yet
	// (frame unfinished, or a strike or spare still waiting for its bonus throws).
	public int GetScore( int frameNum )
	{
		if ( frameNum < 0 || frameNum >= frames.Length )
		{
			return -1;
		}

		// All throws are laid end to end, so a strike or spare takes its bonus from the next rolls
		// whatever frame they are in. X, then 7 and 2, makes frame 0 worth 19.
		List<int> rolls = new List<int>( );
		List<int> frameStart = new List<int>( );
		foreach ( List<ThrowResult> frame in frames )
		{
			frameStart.Add( rolls.Count );
			foreach ( ThrowResult throwResult in frame )
			{
				rolls.Add( throwResult.NumPinsDown );
			}
		}

		int total = 0;
		for ( int f = 0; f <= frameNum; f++ )
		{
			List<ThrowResult> throws = frames[f];
			int numRolls;	// rolls counted for this frame, from its first one on

			if ( throws.Count >= 1 && throws[0].NumPinsDown == 10 )
			{
				numRolls = 3;
			}
			else if ( throws.Count < 2 )
			{
				return -1;
			}
			else
			{
				numRolls = ( throws[0].NumPinsDown + throws[1].NumPinsDown == 10 ) ? 3 : 2;
			}

			// the last frame holds its own bonus throws; the others take them from the frames after
			bool isLastFrame = ( f == frames.Length - 1 );
			// The last frame's bonus must come from its own throws. Earlier frames only need
			// enough rolls after them.
			if ( isLastFrame ? ( throws.Count < numRolls ) : ( rolls.Count < frameStart[f] + numRolls ) )
			{
				return -1;
			}

			for ( int i = 0; i < numRolls; i++ )
			{
				total += rolls[frameStart[f] + i];
			}
		}

		return total;
	}

	// The game total so far: the last running total that is known (as the scoreboard shows it), 0 before that.
	public int GetScore( )
	{
		int score = 0;
		// Stops at the first frame not yet known, so the total never skips a gap.
		for ( int f = 0; f < frames.Length && GetScore( f ) != -1; f++ )
		{
			score = GetScore( f );
		}
		return score;
	}

	// Marks as PlayerScore draws them: a strike is 10 on a full rack, so in the last frame
	// throw 1 after X and throw 2 after X X or after a spare; a spare clears the rest of a rack,
	// so in the last frame throw 1, or throw 2 after X and a throw short of 10.
	public bool IsStrike( int frameNum, int throwNum )
	{
		List<ThrowResult> throws = Throws( frameNum );
		return throwNum >= 0 && throwNum < throws.Count && StartsRack( throws, throwNum ) && throws[throwNum].NumPinsDown == 10;
	}

	public bool IsSpare( int frameNum, int throwNum )
	{
		List<ThrowResult> throws = Throws( frameNum );
		return throwNum > 0 && throwNum < throws.Count && !StartsRack( throws, throwNum ) &&
			throws[throwNum - 1].NumPinsDown + throws[throwNum].NumPinsDown == 10;
	}

	// Whether any throw of the frame is a spare
	public bool IsSpare( int frameNum )
	{
		for ( int i = 1; i < Throws( frameNum ).Count; i++ )
		{
			if ( IsSpare( frameNum, i ) )
			{
				return true;
			}
		}
		return false;
	}

	// A split: after the first throw on a full rack the head pin is down and the standing pins
	// form two or more groups. Standing pins are in one group when linked through pins that touch
	// (next to each other in a row, or diagonally in the next row, 12 inches apart) or stand one
	// straight behind the other (2-8, 3-9). So 7-10, 4-6, 5-7, 3-10, 2-7, 4-7-10 are splits;
	// 4-5, 2-4-5, 3-6-10, 2-8 and single pins are not.
	public bool IsSplit( int frameNum, int throwNum )
	{
		List<ThrowResult> throws = Throws( frameNum );
		if ( throwNum < 0 || throwNum >= throws.Count || !StartsRack( throws, throwNum ) )
		{
			return false;
		}

		List<int> status = throws[throwNum].PinStatus;
		// No split when the list is short, the head pin stands or nothing stands.
		if ( status == null || status.Count < 10 || status[0] != 0 || status.IndexOf( 1 ) < 0 )
		{
			return false;
		}

		// Grows one group from the first standing pin, and any standing pin left outside means a
		// split. In 7-10, x -3 and 3 in one row never touch.
		bool[] inGroup = new bool[10];
		inGroup[status.IndexOf( 1 )] = true;
		bool grew = true;
		while ( grew )
		{
			grew = false;
			for ( int a = 0; a < 10; a++ )
			{
				for ( int b = 0; b < 10 && status[a] == 1 && !inGroup[a]; b++ )
				{
					if ( inGroup[b] && Touch( a, b ) )
					{
						inGroup[a] = true;
						grew = true;
					}
				}
			}
		}

		for ( int p = 0; p < 10; p++ )
		{
			if ( status[p] == 1 && !inGroup[p] )
			{
				return true;
			}
		}
		return false;
	}

	// The strikes in a row that end at the latest throw
	public int GetConsecutiveStrikes( )
	{
		int inARow = 0;
		for ( int f = 0; f < frames.Length; f++ )
		{
			for ( int i = 0; i < frames[f].Count; i++ )
			{
				// Any throw that isn't a strike starts the count again.
				inARow = IsStrike( f, i ) ? inARow + 1 : 0;
			}
		}
		return inARow;
	}

	public int GetNumStrikes( )
	{
		int numStrikes = 0;
		for ( int f = 0; f < frames.Length; f++ )
		{
			for ( int i = 0; i < frames[f].Count; i++ )
			{
				numStrikes += IsStrike( f, i ) ? 1 : 0;
			}
		}
		return numStrikes;
	}

	public int GetNumSpares( )
	{
		int numSpares = 0;
		for ( int f = 0; f < frames.Length; f++ )
		{
			for ( int i = 0; i < frames[f].Count; i++ )
			{
				numSpares += IsSpare( f, i ) ? 1 : 0;
			}
		}
		return numSpares;
	}

	private List<ThrowResult> Throws( int frameNum )
	{
		return ( frameNum >= 0 && frameNum < frames.Length ) ? frames[frameNum] : new List<ThrowResult>( );
	}

	// Whether a throw is the first on a full rack: the first of the frame, or the one after a strike or a spare
	private static bool StartsRack( List<ThrowResult> throws, int throwNum )
	{
		bool startsRack = true;
		for ( int i = 1; i <= throwNum; i++ )
		{
			// After a throw that starts a rack and leaves pins, the next throw is on the same rack
			// and the one after starts a new rack. In a last frame of 7, 3, then 8, the 8 starts a
			// rack.
			startsRack = !startsRack || throws[i - 1].NumPinsDown == 10;
		}
		return startsRack;
	}

	private static bool Touch( int a, int b )
	{
		int dx = Math.Abs( pinX[a] - pinX[b] );
		int dRow = Math.Abs( pinRow[a] - pinRow[b] );
		// Neighbours in a row are 2 half spacings apart and diagonals 1 apart in the next row, and
		// a pin straight behind is two rows on. So 2 (x -1, row 1) and 8 (x -1, row 3) touch.
		return ( dRow == 0 && dx == 2 ) || ( dRow == 1 && dx == 1 ) || ( dRow == 2 && dx == 0 );
	}
}
