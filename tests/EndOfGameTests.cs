/*
 * Bowls whole games in the Game scene through GameTest's StartGame, Throw and Until, starting late
 * so that only the last frames need throwing. The tests follow Bowling's states by name from the
 * end-of-game screen through initials, high scores and play again. They then check what each step
 * leaves behind: the saved high-score table, the printer output file, Audits counters and the
 * camera shown during a strike replay.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Games bowled to their end, the money asked for mid-game and the replay of a strike.
public class EndOfGameTests : GameTest
{
	// How far right of the centre to throw from: straight at the head pin is a strike, 1000 is in the gutter
	private const int Strike = 0, Gutter = 1000;

	private void Do( params string[] commands )
	{
		foreach ( string command in commands )
		{
			host.Do( command );
		}
	}

	[Fact]
	public void AGameBowledToTheTenthFrameEndsWithItsScoreTakesInitialsIntoTheHighScoresAndReturnsToAttract( )
	{
		HighScoresManager.Instance.ClearHighScores( );
		Adjustables.printerEnabled = 1;
		Adjustables.printedAchievementScore3 = 200;
		PrinterManager printer = GameObject.Find( "AppManager" ).GetComponent<PrinterManager>( );
		printer.SetPrintoutText( PrinterManager.PrintoutType.SCORE3, "FREE SODA" );
		printer.SetPrintoutText( PrinterManager.PrintoutType.LOCATION, "QUAHOG LANES" );
		ulong finished = Audits.gamesFinished, coupons = Audits.printerCoupon3Earned;
		// Starting at frame 10 makes frames 1 to 9 strikes, so two gutter balls give 240: 30 a
		// frame for frames 1 to 8, then 20 for frame 9 and 0 for the tenth.
		StartGame( 10, BowlerData.Character.PETER );

		Throw( Gutter, 1200 );
		Throw( Gutter, 1200 );
		Until( "StateEndOfGameScreen" );
		Assert.Contains( "text GameScreensCanvas/EndOfGameScreen/FinalScore: 240", Host.Show( ) );

		// The trackball moves the first and last letters on, SELECT takes each letter
		Do( "press select" );
		Until( "StateEnterInitials" );
		Do( "wait 0.5", "roll 100 0", "press select", "press select", "roll 100 0", "press select" );
		Until( "StateHighScores" );
		string initials = game.CurrentPlayer.Initials;
		// The second letter is taken as it stands, so it stays A; the first and third are moved on
		// by the rolls to some letter after A.
		Assert.Matches( "^[B-Z]A[B-Z]$", initials );
		Assert.Contains( "HighScoresScreenRow(Clone)/Initials: " + initials, Host.Show( ) );
		// A second HighScores object reads the saved table back, so the score must have reached
		// the file and not only the manager.
		HighScores saved = new HighScores( "HighScores", 20 );
		saved.Load( );
		Assert.Equal( 240, saved.GetEntry( saved.GetRank( initials ) ).Score );

		Do( "press select" );
		Until( "StatePlayAgain" );
		Assert.Equal( finished + 1, Audits.gamesFinished );

		// Bowling.EndOfGame's prize: 240 reaches the third prize score
		string[] printed = File.ReadAllLines( "PrinterOutput.txt" ).Select( line => line.Trim( ) ).Where( line => line != "" ).ToArray( );
		Assert.Equal( new[] { "YOU BOWLED 240", System.DateTime.Now.ToString( "MM/dd/yyyy" ), "QUAHOG LANES", "FREE SODA", "---- cut ----" }, printed );
		Assert.Equal( coupons + 1, Audits.printerCoupon3Earned );
		// The choice picked here is the one expected to lead back to Attract.
		Do( "roll 100 0", "press select", "wait 0.5" );
		Assert.Equal( "Attract", SceneManager.GetActiveScene( ).name );
	}

	[Fact]
	public void AThreeFrameGameStopsForMoneyAfterFrameThreeAndGoesOnWhenPaid( )
	{
		Adjustables.threeFrameGame = 1;
		// The 100 cents due after frame 3 show as $1.00.
		Adjustables.priceThreeFrame = 100;
		StartGame( 3, BowlerData.Character.LOIS );
		ulong continued = Audits.threeFrameGames1Continue;

		Throw( Gutter, 1200 );
		Throw( Gutter, 1200 );
		Until( "StateMoneyScreen" );
		Assert.Contains( "text GameScreensCanvas/ContinueGameMoneyScreen/MoneyDue: $1.00", Host.Show( ) );

		Do( "wait 2", "bill" );
		Until( "StateOnApproach" );
		// Frames are counted from 0, so 3 is the fourth frame, the one after the payment.
		Assert.Equal( 3, game.CurrentFrame );
		Assert.Equal( continued + 1, Audits.threeFrameGames1Continue );
	}

	[Fact]
	public void AStrikeShowsItsReplaySelectSkipsItAndASkippedReplayLeavesThePinsAsTheThrowDid( )
	{
		Adjustables.alwaysReplay = 1;
		StartGame( 1, BowlerData.Character.CHRIS );
		ulong skipped = Audits.replaysSkipped;

		Throw( Strike, 1200 );
		Until( "GameStateReplay" );
		host.Wait( 0.5f );
		Assert.Contains( "Cameras/ReplayCamera", Host.Show( ) );
		Do( "press select" );
		Assert.NotEqual( "GameStateReplay", game.GetState( ).GetStateName( ) );
		// Skipping is counted in replaysSkipped and switches the view back to the game camera.
		Assert.Equal( skipped + 1, Audits.replaysSkipped );
		Assert.Contains( "Cameras/GameCamera", Host.Show( ) );
		Assert.DoesNotContain( "Cameras/ReplayCamera", Host.Show( ) );

		// With every throw replayed: a first ball that leaves pins, its replay skipped before the ball reaches them
		int pinsDown = Throw( -70, 1200 );
		Until( "GameStateReplay" );
		Do( "wait 0.5", "press select" );
		Until( "StateOnApproach" );
		Assert.InRange( pinsDown, 1, 9 );
		// The pins left must match the throw even though its replay was cut short, so 6 down
		// leaves 4 standing.
		Assert.Equal( 10 - pinsDown, GameObject.Find( "lane_01" ).GetComponent<Lane>( ).GetNumPinsStanding( ) );
	}

	[Fact]
	public void TwoPlayersEndOnTheWinnerScreenAfterTheWinnerCelebrates( )
	{
		// A full table: neither score makes the high scores
		HighScoresManager.Instance.ClearHighScores( );
		// Twenty entries of 299 fill the table, so neither 240 nor 270 makes it.
		for ( int i = 0; i < 20; i++ )
		{
			HighScoresManager.Instance.AddHighScore( "ZZZ", 299, "Peter" );
		}
		StartGame( 10, BowlerData.Character.PETER, BowlerData.Character.BRIAN );

		Throw( Gutter, 1200 );
		Throw( Gutter, 1200 );
		Until( "StateEndOfGameScreen" );
		Do( "press select" );
		// Brian's tenth frame is a strike then two gutters: 30 for each of frames 1 to 8, then 20
		// and 10, which makes 270 against Peter's 240.
		Throw( Strike, 1200 );
		Throw( Gutter, 1200 );
		Throw( Gutter, 1200 );
		Until( "StateEndOfGameScreen" );
		Do( "press select" );
		Until( "StateWinnerScreen" );

		// states holds every state Until has passed through, so the celebration only has to have
		// happened at some point before the winner screen.
		Assert.Contains( "StateBowlerCelebrate", states );
		Assert.Contains( "image ScreenGraphicCanvas/GameWonGraphic/Name: Name_Brian", Host.Show( ) );
		Until( "StatePlayAgain" );
	}
}
