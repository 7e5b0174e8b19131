/*
 * Starts a one-bowler demo game. OnEnter picks distinct random characters, stores them in Settings
 * with the current playlist index, and shows the loading screen; the first OnUpdate then loads the
 * Game scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class AttractStateBowl : FSMState<AttractManager>
{
    public AttractStateBowl ()
    {
    }

    public override void OnEnter(AttractManager attractMode)
    {
		int numBowlers              = 1;

		List<int>       chosen      = new List<int>();
		int             loopCount   = numBowlers;
		while( loopCount > 0 )
		{
		    // Draws from 0 to 6, since the int overload excludes the maximum; duplicates are drawn
		    // again until numBowlers distinct characters are chosen.
		    int next = Random.Range( 0, 7 );
		    if (!chosen.Contains( next ))
		    {
		        chosen.Add( next );
		        loopCount--;
		    }
		}

		Settings.Instance.ClearBowlerData();
		for (int i = 0; i < chosen.Count; ++i)
		{
		    Settings.Instance.SetBowler( i, (BowlerData.Character) chosen[i] );
		}

		Settings.Instance.StartAttractBowling( numBowlers, attractMode.GetCurrentModeIndex() );

		LoadingScreen loadingScreen = GameObject.Find( "LoadingScreenCanvas" ).transform.Find( "LoadingScreen" ).GetComponent<LoadingScreen>();
		loadingScreen.Activate();


    }

	
	public override void OnExit(AttractManager attractMode)
	{

	}


	public override void OnUpdate(AttractManager attractMode)
	{
        SceneManager.LoadScene( "Game" );
	}

    public override string GetStateName()
    {
        return "AttractStateBowl";
    }
}
