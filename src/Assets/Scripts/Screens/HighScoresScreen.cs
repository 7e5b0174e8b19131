/*
 * Displays a list of high-score rows and runs a timed sequence over it. Activate fills the
 * scrolling panel and picks one of two paths: the scrolling path waits 3 s, scrolls if the rows
 * overflow, then waits 2 s; the non-scrolling path jumps to one rank and waits 5 s. Update
 * advances the state each frame and sets isDone when the sequence ends, which callers poll through
 * IsDone. DeActivate and OnDisable clear the panel's rows.
 */
using UnityEngine;

//========================================================================================
public class HighScoresScreen : MonoBehaviour
{
	protected enum State
	{
		IDLE,
		INITIAL_WAIT,
		SCROLL,
		POST_WAIT,
		NON_SCROLLING,
	}

	protected enum ScrollDirection
	{
		SCROLL_UP,
		SCROLL_DOWN,
	}

	protected const float InitialWaitSeconds = 3.0f;
	protected const float AfterScrollWaitSeconds = 2.0f;
	protected const float NonScrollingWaitSeconds = 5.0f;

	public HighScoresScreenRow highScoresScreenRowPrefab;

	protected State state;
	protected float timer;
	/// <summary>
	/// True before the first Activate and after a sequence ends; Activate sets it false.
	/// </summary>
	protected bool isDone;

	protected int numRowsPerScreen;
	protected float scrollSpeed;
	protected bool shouldScroll;
	protected int screenHeight;

	protected ScrollDirection scrollDirection;
	protected HighScoresScrollingPanel scrollingPanel;

	//----------------------------------------------------------------------------------------
	void Awake()
	{
		scrollingPanel = transform.Find("ScrollingPanel").GetComponent<HighScoresScrollingPanel>();
		screenHeight = (int)GetComponent<RectTransform>().rect.height;
		int headerHeight = (int)transform.Find("Header").GetComponent<RectTransform>().rect.height;
		int entryHeight = (int)highScoresScreenRowPrefab.GetComponent<RectTransform>().rect.height;
		// Integer division of the space below the header by the row height. For example, (600 -
		// 100) / 45 = 11 rows, and more entries than that means the list scrolls.
		numRowsPerScreen = (screenHeight - headerHeight) / entryHeight;
		// The speed is one and a half row heights per scroll, e.g. 60 for a 40-unit row.
		scrollSpeed = entryHeight * 1.5f;

		timer = 0;
		isDone = true;

		scrollDirection = ScrollDirection.SCROLL_UP;
		state = State.INITIAL_WAIT;
	}

	//----------------------------------------------------------------------------------------
	void Update()
	{
		switch( state )
		{
			case State.IDLE:
			{

			} break;

			case State.INITIAL_WAIT:
			{
				if( Time.time > timer )
				{
					// A list that fits on screen skips scrolling and goes straight to the
					// post-scroll wait.
					if( scrollingPanel.GetNumEntries() > numRowsPerScreen )
					{
						scrollingPanel.StartScroll( scrollSpeed );
						state = State.SCROLL;
					}
					else
					{
						timer = Time.time + AfterScrollWaitSeconds;
						state = State.POST_WAIT;
					}
				}
			} break;
			
			case State.SCROLL:
			{
				if( HasFinishedScrolling() )
				{
					scrollingPanel.StopScroll();
					timer = Time.time + AfterScrollWaitSeconds;
					state = State.POST_WAIT;
				}
			} break;

			case State.POST_WAIT:
			{
				if( Time.time > timer )
				{
					isDone = true;
					state = State.IDLE;
				}
			} break;

			case State.NON_SCROLLING:
			{
				if( Time.time > timer )
				{
					isDone = true;
					state = State.IDLE;
				}
			} break;
		}
	}

	//----------------------------------------------------------------------------------------
	void OnDisable()
	{
		if( scrollingPanel != null )
		{
			scrollingPanel.Clear();
		}
	}

	//----------------------------------------------------------------------------------------
	protected bool HasFinishedScrolling()
	{
		bool finished = false;

		if( State.SCROLL == state && ScrollDirection.SCROLL_UP == scrollDirection )
		{
			// SCROLL is entered only when there are more entries than fit on screen, so the panel
			// always has a last row to inspect here.
			HighScoresScreenRow lastRow = scrollingPanel.GetEntry( scrollingPanel.GetNumEntries() - 1 );
			
			// Scrolling ends once the last row's position rises above the screen height. Downward
			// scrolling never reports finished.
			if( lastRow.transform.position.y > screenHeight )
			{
				finished = true;
			}
		}

		return finished;
	}

	//----------------------------------------------------------------------------------------
	public virtual void Activate(bool shouldScroll = true, int playerRank = 0)
	{
		HighScores highScores = HighScoresManager.Instance.GetHighScores();
		// Rows are appended to the panel. Clear it with DeActivate or by disabling before
		// activating again, or rows will be duplicated.
		for ( int i = 0; i < highScores.GetNumberEntries(); ++i )
		{
			HighScoreEntry rowData = highScores.GetEntry(i);
			bool highlight = false;

			if( Settings.Instance.IsHighScoreHighlighted(i) )
			{
				highlight = true;
			}

			scrollingPanel.CreateEntry( i+1, rowData, highScoresScreenRowPrefab, highlight );
		}

		if( shouldScroll )
		{
			scrollDirection = ScrollDirection.SCROLL_UP;
			
			int rowSize = (int)highScoresScreenRowPrefab.GetComponent<RectTransform>().rect.height;
			scrollSpeed = ScrollDirection.SCROLL_UP == scrollDirection ? rowSize * 1.5f : -rowSize * 1.5f;
			timer = Time.time + InitialWaitSeconds;
			state = State.INITIAL_WAIT;
		}
		else
		{
			// playerRank is passed to the panel unchanged; the caller chooses its base.
			scrollingPanel.SetToEntry( playerRank );
			timer = Time.time + NonScrollingWaitSeconds;
			state = State.NON_SCROLLING;
		}
		isDone = false;
	}

	//----------------------------------------------------------------------------------------
	public void DeActivate()
	{
		scrollingPanel.Clear();
		state = State.IDLE;
	}

	//----------------------------------------------------------------------------------------
	public bool IsDone()
	{
		return isDone;
	}
}
