/*
 * GameTest seats bowlers as the menus would and drives a Game scene through the host's trackball
 * commands; GameTests uses it to check single throws, gutters, second balls and two-player turns.
 * The constructor fixes the adjustables that change the rules. StartGame loads the scene and sets
 * the game field, which Until and Throw need, so it must come first. Until steps frames while
 * watching Bowling's state by name and records each change in states, and Throw combines these
 * into one ball.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// A game seated as the menus would seat it, and a way to run it to a state.
public abstract class GameTest : HostTest
{
	protected Bowling game;
	/// <summary>
	/// Starts with an empty name so that the first real state is always recorded.
	/// </summary>
	protected readonly List<string> states = new List<string> { "" };

	protected GameTest( )
	{
		// Plain rules: no red pin, no forced replays, no three-frame stop, and no adult game, with
		// the lane marker and directional throws on.
		Adjustables.freePlayOn = 0;
		Adjustables.redPinGame = 0;
		Adjustables.alwaysReplay = 0;
		Adjustables.threeFrameGame = 0;
		Adjustables.adultGameOn = 0;
		Adjustables.useLaneLeftRightMarker = 1;
		Adjustables.bowlerDirectionalThrow = 1;
		Settings.Instance.IsTournament = false;
	}

	// Loads Game with these bowlers from that frame on (the frames before are strikes), skipping the entry clip with SELECT
	protected void StartGame( int startFrame, params BowlerData.Character[] bowlers )
	{
		Adjustables.startFrame = startFrame;
		Settings.Instance.NumPlayers = bowlers.Length;
		for ( int i = 0; i < bowlers.Length; i++ )
		{
			Settings.Instance.SetBowler( i, bowlers[i] );
		}
		SceneManager.LoadScene( "Game" );
		// One second lets the scene load and reach its entry clip, which SELECT then skips.
		host.Wait( 1 );
		game = GameObject.Find( "GameManager" ).GetComponent<Bowling>( );
		host.Do( "press select" );
	}

	// Runs frames until the game is in that state, noting every state it passes
	protected void Until( string state )
	{
		// At most 3600 frames; if the state never comes, the loop ends and the assert fails,
		// naming the state it stopped on.
		for ( int i = 0; i < 60 * 60 && game.GetState( ).GetStateName( ) != state; i++ )
		{
			host.Frame( );
			string name = game.GetState( ).GetStateName( );
			// Only changes are recorded, so a state held over many frames appears once.
			if ( states[states.Count - 1] != name )
			{
				states.Add( name );
			}
		}
		Assert.Equal( state, game.GetState( ).GetStateName( ) );
	}

	// Walks the bowler sideways, pulls the trackball back and pushes it forward; returns the pins the throw knocked down
	protected int Throw( int sideways, int push )
	{
		Until( "StateOnApproach" );
		// A zero offset sends no sideways roll, so the ball goes from where the bowler already
		// stands.
		if ( sideways != 0 )
		{
			host.Do( "roll " + sideways + " 0" );
		}
		host.Do( "roll 0 -400" );
		host.Do( "roll 0 " + push );
		// The ball is read once the pin setter runs; it is the last result in the current frame's
		// list.
		Until( "StatePinSetter" );
		List<ThrowResult> frame = game.CurrentPlayer.GetThrowResultsForFrame( game.CurrentFrame );
		return frame[frame.Count - 1].NumPinsDown;
	}
}

// The Game scene bowled through the trackball, with the pins knocked by the physics stand-in.
public class GameTests : GameTest
{
	/// <summary>
	/// Looked up on every use, so it finds the lane of whichever Game scene is loaded now.
	/// </summary>
	private Lane Lane
	{
		get { return GameObject.Find( "lane_01" ).GetComponent<Lane>( ); }
	}

	[Fact]
	public void AThrowAtTheHeadPinKnocksPinsDownAndTheScoreboardShowsIt( )
	{
		StartGame( 1, BowlerData.Character.PETER );

		int pinsDown = Throw( 0, 1500 );
		Until( "StateOnApproach" );

		Assert.InRange( pinsDown, 1, 10 );
		// A strike is marked X in the second box of frame 1, while any other count goes in the
		// first box.
		string mark = pinsDown == 10 ? "F1 Throw2: X" : "F1 Throw1: " + pinsDown;
		Assert.Contains( "text UI Canvas/CurrentPlayerScoreboard/" + mark, Host.Show( ) );
		// A strike passes through the screen graphic state; a partial throw passes through throw
		// complete.
		Assert.Contains( pinsDown == 10 ? "StateScreenGraphic" : "StateThrowComplete", states );
	}

	[Fact]
	public void AThrowWideOfThePinsFallsInTheGutterAndScoresNothing( )
	{
		StartGame( 1, BowlerData.Character.LOIS );
		List<int> gutters = new List<int>( );
		// Each gutter event passes the player's index, and player 0 is the only bowler here.
		UnityEngine.Events.UnityAction<int> onGutter = delegate( int player ) { gutters.Add( player ); };
		EventManager.StartListening( EventManager.EventID.GUTTER_THROWN, onGutter );

		int pinsDown = Throw( 1000, 1200 );
		// Removed right after the throw so the listener does not stay on the event.
		EventManager.StopListening( EventManager.EventID.GUTTER_THROWN, onGutter );

		Assert.Equal( 0, pinsDown );
		Assert.Equal( new List<int> { 0 }, gutters );
		Assert.Equal( 10, Lane.GetNumPinsStanding( ) );
	}

	[Fact]
	public void TheSecondBallOfAFrameSeesOnlyTheStandingPins( )
	{
		StartGame( 1, BowlerData.Character.STEWIE );

		// 150 left of centre should leave some pins; the range check below requires 1 to 9 down.
		int first = Throw( -150, 1200 );
		Until( "StateOnApproach" );
		int standing = Lane.GetNumPinsStanding( );
		int second = Throw( 0, 1200 );

		Assert.InRange( first, 1, 9 );
		Assert.Equal( 10 - first, standing );
		Assert.InRange( second, 0, standing );
		Until( "StateOnApproach" );
		List<ThrowResult> frame = game.CurrentPlayer.GetThrowResultsForFrame( 0 );
		// Frame 0 holds both balls in order, and the game has moved on to frame index 1.
		Assert.Equal( new[] { first, second }, new[] { frame[0].NumPinsDown, frame[1].NumPinsDown } );
		Assert.Equal( 1, game.CurrentFrame );
	}

	[Fact]
	public void TwoPlayersTakeTurnsWithNextUpAndTheScoresScreenBetweenFrames( )
	{
		StartGame( 1, BowlerData.Character.PETER, BowlerData.Character.BRIAN );

		// A straight throw is expected to strike and end Peter's frame 0, which hands the turn to
		// Brian in the same frame.
		Throw( 0, 1200 );
		Until( "StateNextUp" );
		Assert.Equal( 1, game.CurrentPlayerIdx );
		Assert.Equal( 0, game.CurrentFrame );
		// Brian throws right of centre until his frame 0 is done, after one ball or two.
		while ( !game.GetPlayer( 1 ).HasFinishedFrame( 0, false ) )
		{
			Throw( 150, 1200 );
		}
		Until( "StateScoresScreen" );
		Assert.Contains( "GameScreensCanvas/ScoresScreen/Scoreboard_P2/F1", Host.Show( ) );
		Until( "StateNextUp" );
		Until( "StateOnApproach" );

		// The turn comes back to Peter, now in frame index 1.
		Assert.Equal( 0, game.CurrentPlayerIdx );
		Assert.Equal( 1, game.CurrentFrame );
		Assert.Contains( "image UI Canvas/CurrentPlayerScoreboard/Name: Name_Peter", Host.Show( ) );
		Assert.Contains( "image UI Canvas/AllPlayersScoreboard/Scoreboard_P2/Name: Name_Brian", Host.Show( ) );
	}
}
