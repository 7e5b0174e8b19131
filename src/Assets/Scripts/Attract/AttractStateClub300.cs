/*
 * Shows the 300-club screen in the attract loop when any 300 scores exist; otherwise it skips
 * straight to the next mode.
 */
using UnityEngine;


public class AttractStateClub300 : FSMState<AttractManager>
{
	Club300Screen                 club300Screen;


	/// <summary>
	/// The screen is hidden at construction, so it appears only when OnEnter finds entries.
	/// </summary>
	public AttractStateClub300 ()
	{
		GameObject attractCanvas    = GameObject.Find("AttractModeCanvas");
		GameObject screenObj        = attractCanvas.transform.Find("Club300Screen").gameObject;
		club300Screen               = screenObj.GetComponent<Club300Screen>();

		club300Screen.gameObject.SetActive( false );

	}
	public override void OnEnter(AttractManager attractManager)
	{
		HighScores club300Scores = HighScoresManager.Instance.Get300Scores();
		if (club300Scores.GetNumberEntries() > 0)
		{
			club300Screen.gameObject.SetActive( true );
			club300Screen.Activate( true, 0 );
		}
		else
		{
			attractManager.ModeComplete();
		}
	}

	public override void OnExit(AttractManager attractManager)
	{
	}


	public override void OnUpdate(AttractManager attractManager)
	{
		// Polled each frame; once the screen reports done, it is deactivated and hidden, and the
		// playlist advances.
		if( club300Screen.IsDone() )
		{
			club300Screen.DeActivate();
			club300Screen.gameObject.SetActive( false );
			attractManager.ModeComplete();
		}
	}

    public override string GetStateName()
    {
        return "AttractStateClub300";
    }
}
