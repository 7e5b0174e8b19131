/*
 * Fills the high-score scrolling panel from the 300-game list instead of the regular list, using
 * its own row prefab and highlight settings. Waiting, scrolling and completion are then left to
 * the base state machine in Update.
 */
using UnityEngine;

//========================================================================================
public class Club300Screen : HighScoresScreen
{
	public HighScoresScreenRow club300ScreenRowPrefab;

	//----------------------------------------------------------------------------------------
	public override void Activate(bool shouldScroll = true, int playerRank = 0)
	{
		HighScores club300Scores = HighScoresManager.Instance.Get300Scores();
		for ( int i = 0; i < club300Scores.GetNumberEntries(); ++i )
		{
			HighScoreEntry rowData = club300Scores.GetEntry(i);
			bool highlight = false;

			if( Settings.Instance.IsClub300Highlighted(i) )
			{
				highlight = true;
			}

			// Displayed ranks are one-based, so index 0 shows as 1.
			scrollingPanel.Create300ClubEntry( i+1, rowData, club300ScreenRowPrefab, highlight );
		}

		if( shouldScroll )
		{
			scrollDirection = ScrollDirection.SCROLL_UP;

			int rowSize = (int)highScoresScreenRowPrefab.GetComponent<RectTransform>().rect.height;
			// The direction is set to up just above, so the speed is always positive; a 40-unit
			// row gives 60.
			scrollSpeed = ScrollDirection.SCROLL_UP == scrollDirection ? rowSize * 1.5f : -rowSize * 1.5f;

			timer = Time.time + HighScoresScreen.InitialWaitSeconds;
			state = State.INITIAL_WAIT;
		}
		else
		{
			scrollingPanel.SetToEntry( playerRank );
			timer = Time.time + HighScoresScreen.NonScrollingWaitSeconds;
			state = State.NON_SCROLLING;
		}

		isDone = false;
	}
}
