/*
 * Checks Player's ten-pin scoring without a scene: frame totals, strike and spare counts,
 * tenth-frame marks, pending totals and splits. Throws go in through ThrowComplete, and Play moves
 * to the next frame only when HasFinishedFrame says so, as the game does. Play returns the frame
 * it reached, so a list of throws that fills the game exactly returns NumFrames. GetScore(frame)
 * is -1 while that frame still waits for bonus throws, and GetScore() gives the latest settled
 * total.
 */
using System.Collections.Generic;
using Xunit;

// The ten-pin rules of Scoresheet, read through Player as the game states and screens read them.
public class ScoringTests
{
	private const int NumFrames = 10;
	private const int LastFrame = NumFrames - 1;

	// Player's scoring path never reads its BowlerData
	private static Player NewPlayer( )
	{
		return new Player( NumFrames, null, 0 );
	}

	// Lane.GetPinStatus after a throw: 1 standing, 0 down, index 0 = head pin
	private static List<int> Standing( params int[] pinNumbers )
	{
		// Starts with all ten pins down; each pin named (numbered from 1) is then marked standing,
		// so Standing() alone is a cleared rack.
		List<int> status = new List<int>( new int[10] );
		foreach ( int pin in pinNumbers )
		{
			status[pin - 1] = 1;
		}
		return status;
	}

	// Throws as the game does: the frame moves on when Player.HasFinishedFrame says so
	private static int Play( Player player, int frame, params int[] rolls )
	{
		foreach ( int pinsDown in rolls )
		{
			player.ThrowComplete( frame, pinsDown, Standing( ) );
			// The last-frame flag lets the tenth frame run on for the bonus throws a mark earns.
			if ( player.HasFinishedFrame( frame, frame == LastFrame ) )
			{
				frame++;
			}
		}
		return frame;
	}

	/// <summary>
	/// Worked cases: twelve strikes make 30 a frame up to 300; twenty-one 5s make ten spares of 15
	/// each; open frames add plainly, e.g. 3+4 = 7, then 0+9 gives 16.
	/// </summary>
	[Theory]
	[InlineData( new int[] { 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10 },
		new int[] { 30, 60, 90, 120, 150, 180, 210, 240, 270, 300 }, 12, 0 )]
	[InlineData( new int[] { 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5 },
		new int[] { 15, 30, 45, 60, 75, 90, 105, 120, 135, 150 }, 0, 10 )]
	[InlineData( new int[] { 3, 4, 0, 9, 8, 1, 2, 2, 7, 0, 1, 1, 0, 0, 6, 3, 4, 5, 9, 0 },
		new int[] { 7, 16, 25, 29, 36, 38, 38, 47, 56, 65 }, 0, 0 )]
	public void KnownGameGivesFrameTotalsAndFinalScore( int[] rolls, int[] frameTotals, int strikes, int spares )
	{
		Player player = NewPlayer( );

		Assert.Equal( NumFrames, Play( player, 0, rolls ) );
		for ( int frame = 0; frame < NumFrames; frame++ )
		{
			Assert.Equal( frameTotals[frame], player.GetScore( frame ) );
		}
		Assert.Equal( frameTotals[LastFrame], player.GetScore( ) );
		Assert.Equal( strikes, player.GetNumStrikes( ) );
		Assert.Equal( spares, player.GetNumSpares( ) );
	}

	// The marks are those PlayerScore draws: X on a full rack, / for the rest of a rack
	[Theory]
	[InlineData( new int[] { 10, 10, 10 }, "XXX", 30 )]
	[InlineData( new int[] { 10, 10, 3 }, "XX3", 23 )]
	[InlineData( new int[] { 10, 3, 7 }, "X3/", 20 )]
	[InlineData( new int[] { 10, 0, 10 }, "X0/", 20 )]
	[InlineData( new int[] { 4, 6, 10 }, "4/X", 20 )]
	[InlineData( new int[] { 0, 10, 5 }, "0/5", 15 )]
	[InlineData( new int[] { 3, 4 }, "34", 7 )]
	public void TenthFrameTakesAThirdThrowOnlyAfterAMark( int[] tenth, string marks, int total )
	{
		Player player = NewPlayer( );
		// Eighteen gutter balls fill frames 0 to 8 with zero, so the tenth frame's total is the
		// whole game score.
		Play( player, 0, new int[2 * LastFrame] );
		string drawn = "";

		for ( int i = 0; i < tenth.Length; i++ )
		{
			Assert.False( player.HasFinishedGame( LastFrame, true ) );
			Assert.Equal( -1, player.GetScore( LastFrame ) );

			player.ThrowComplete( LastFrame, tenth[i], Standing( ) );
			// Each throw is drawn as the screen would draw it: in 10, 3, 7 the first is X, the 3
			// is no mark, and the 7 that clears the rest of the rack is /.
			drawn += player.IsStrike( LastFrame, i ) ? "X" : player.IsSpare( LastFrame, i ) ? "/" : tenth[i].ToString( );
		}

		Assert.True( player.HasFinishedGame( LastFrame, true ) );
		Assert.Equal( marks, drawn );
		Assert.Equal( marks.Contains( "/" ), player.IsSpare( LastFrame ) );
		Assert.Equal( total, player.GetScore( LastFrame ) );
		Assert.Equal( total, player.GetScore( ) );
	}

	[Fact]
	public void FrameTotalIsPendingUntilItsBonusThrowsAreIn( )
	{
		Player player = NewPlayer( );

		// After two strikes, frame 0 still waits for one more throw.
		Play( player, 0, 10, 10 );
		Assert.Equal( -1, player.GetScore( 0 ) );
		Assert.Equal( 0, player.GetScore( ) );
		Assert.Equal( 2, player.GetConsecutiveStrikes( ) );

		Play( player, 2, 3 );
		// The 3 settles frame 0 at 10 + 10 + 3 = 23, and the run of strikes resets to 0.
		Assert.Equal( 23, player.GetScore( 0 ) );
		Assert.Equal( -1, player.GetScore( 1 ) );
		Assert.Equal( -1, player.GetScore( 2 ) );
		Assert.Equal( 23, player.GetScore( ) );
		Assert.Equal( 0, player.GetConsecutiveStrikes( ) );

		Play( player, 2, 7 );
		// The 7 makes a spare of 3 + 7, which settles frame 1 at 23 + 10 + 3 + 7 = 43.
		Assert.Equal( 43, player.GetScore( 1 ) );
		Assert.Equal( -1, player.GetScore( 2 ) );

		Play( player, 3, 4 );
		// The 4 is the spare's bonus: 43 + 10 + 4 = 57.
		Assert.Equal( 57, player.GetScore( 2 ) );
		Assert.Equal( -1, player.GetScore( 3 ) );
		Assert.Equal( 57, player.GetScore( ) );
	}

	[Theory]
	[InlineData( new int[] { 7, 10 }, true )]
	[InlineData( new int[] { 3, 10 }, true )]
	[InlineData( new int[] { 5, 7 }, true )]
	[InlineData( new int[] { 4, 7, 10 }, true )]
	[InlineData( new int[] { 4, 5 }, false )]
	[InlineData( new int[] { 3, 6, 10 }, false )]
	[InlineData( new int[] { 2, 8 }, false )]
	[InlineData( new int[] { 1, 7, 10 }, false )]
	[InlineData( new int[] { 7 }, false )]
	public void SplitIsHeadPinDownWithAGapBetweenStandingPins( int[] standing, bool isSplit )
	{
		Player player = NewPlayer( );

		// The pins not standing count as knocked down. A split needs the head pin down and a gap
		// between standing pins, so 7-10 is one while 4-5 is not, and a lone pin never is.
		player.ThrowComplete( 0, 10 - standing.Length, Standing( standing ) );
		Assert.Equal( isSplit, player.IsSplit( 0 ) );

		// A second throw at the same pins never counts as a split.
		player.ThrowComplete( 0, 0, Standing( standing ) );
		Assert.False( player.IsSplit( 0, 1 ) );
	}

	// Player.StartGame needs the Unity scene (GameObject.Find), so this gives the scoresheet the throws
	// StartGame gives it for Adjustables.startFrame 5: a strike in each earlier frame, with all ten pins as 1.
	[Fact]
	public void PreFilledStartFrameCountsAsStrikes( )
	{
		Player player = NewPlayer( );
		List<int> strikeList = new List<int>( new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 } );
		for ( int i = 0; i < 4; i++ )
		{
			player.ThrowComplete( i, 10, strikeList );
		}

		// Frames 0 and 1 each have their two following strikes, so frame 1 settles at 30 + 30 =
		// 60; frame 2 still waits for frame 4's throw.
		Assert.Equal( 60, player.GetScore( 1 ) );
		Assert.Equal( -1, player.GetScore( 2 ) );
		Assert.False( player.IsSplit( 0 ) );

		// Eight more strikes finish frames 4 to 8 and give the tenth its three, so all twelve are
		// strikes.
		Assert.Equal( NumFrames, Play( player, 4, 10, 10, 10, 10, 10, 10, 10, 10 ) );
		Assert.Equal( 12, player.GetConsecutiveStrikes( ) );
		Assert.Equal( 300, player.GetScore( ) );
	}
}
