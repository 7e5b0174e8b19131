/*
 * Shows a countdown asking for more money or card swipes before a game continues, reading the
 * amount due each frame from the CoinManager on AppManager. Activate picks the money or swipe
 * layout from Adjustables.swipeCardOn, fills a scoreboard for a one-player game and starts a 30
 * second count. Update ticks the count once a second, lets the select button shorten it, and
 * clears isActive when it reaches zero or nothing more is due. MONEY_ADDED events are heard only
 * while the object is enabled and restart the count. Callers poll IsActive and
 * GetSecondsRemaining, then call DeActivate.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class ContinueGameMoneyScreen : MonoBehaviour 
{
	private const int CountdownSeconds = 30;
	private const float FrameStartXSwipe = -100.0f;
	private const float FrameStartXMoney = 205.0f;

	public AudioSource coinSoundSource;
	public AudioSource clockSoundSource;

	private GameObject moneyDueLabel;
	private Text moneyDue;
	private GameObject swipesLabel;
	private Text swipesDue;
	private Text countdown;
	private Image numberOfFrames;
	/// <summary>
	/// Set to CountdownSeconds + 1, so the label reads 31 at Activate and 30 after the first
	/// one-second tick.
	/// </summary>
	private int secondsRemaining;
	private float timer;
	private GameObject insertMoneyLabel;
	private GameObject forMoreFramesLabel;
	private bool isActive;
	private VirtualIOController controller;
	private PlayerScore playerScoreboard;
	
	void Start() 
	{
		InputManager inputManager = GameObject.Find("InputManager").GetComponent<InputManager>();
		controller = inputManager.GetController();
		moneyDueLabel = transform.Find("MoneyDueLabel").gameObject;
		moneyDue = transform.Find("MoneyDue").GetComponent<Text>();
		countdown = transform.Find("TimeoutCounter").GetComponent<Text>();
		swipesLabel = transform.Find("SwipesLabel").gameObject;
		swipesDue = transform.Find("Swipes").GetComponent<Text>();
		insertMoneyLabel = transform.Find("InsertMoneyLabel").gameObject;
		forMoreFramesLabel = transform.Find("ForMoreFramesLabel").gameObject;
		numberOfFrames = forMoreFramesLabel.transform.Find("NumberOfFrames").GetComponent<Image>();
		playerScoreboard = transform.Find("PlayerScoreboard").GetComponent<PlayerScore>();
		isActive = false;

		gameObject.SetActive(false);
	}

	
	void Update() 
	{
		if (isActive)
		{
			// Each press drops one second but never below 1, and it restarts the one-second
			// deadline so the tick check below does not also fire this frame; from 1 only the
			// normal tick can reach 0.
			if (controller.IsActionSet(VirtualIOController.GameActions.SELECT_BUTTON))
			{
				// A button press speeds up the countdown
				if (secondsRemaining > 1)
				{
					secondsRemaining --;
				}
				controller.Clear();
				countdown.text = secondsRemaining.ToString();
				timer = Time.time + 1.0f;
				clockSoundSource.Play();
			}
			
			if (Time.time >= timer)
			{
				secondsRemaining --;

				// Reaching 0 ends the screen without rewriting the label, so the last value shown
				// is 1.
				if (secondsRemaining == 0) 
				{
					isActive = false;
				}
				else
				{
					countdown.text = secondsRemaining.ToString();
					timer = Time.time + 1.0f;
					clockSoundSource.Play();
				}
			}

			if( Adjustables.swipeCardOn == 1 )
			{
				swipesDue.text = GetSwipesDueText();
			}
			else
			{
				moneyDue.text = GetMoneyDueText();
			}

			CoinManager coinManager = GameObject.Find("AppManager").GetComponent<CoinManager>();
			int moneyDueV = coinManager.GetMoneyDue();
			// A due amount of zero or less, for example after overpaying, ends the countdown
			// early.
			if ( moneyDueV <= 0 )
			{
				isActive = false;
			}
		}
	}

	public void Activate(Bowling game)
	{
		gameObject.SetActive(true);

		if( Adjustables.swipeCardOn == 1 )
		{
			moneyDue.gameObject.SetActive( false );
			moneyDueLabel.SetActive( false );
			swipesDue.gameObject.SetActive( true );
			swipesLabel.SetActive( true );
			insertMoneyLabel.SetActive( false );
			forMoreFramesLabel.transform.localPosition = new Vector3( FrameStartXSwipe, forMoreFramesLabel.transform.localPosition.y, 0);

			swipesDue.text = GetSwipesDueText();
		}
		else
		{
			moneyDue.gameObject.SetActive( true );
			moneyDueLabel.SetActive( true );
			insertMoneyLabel.SetActive( true );
			swipesDue.gameObject.SetActive( false );
			swipesLabel.SetActive( false );
			forMoreFramesLabel.transform.localPosition = new Vector3( FrameStartXMoney, forMoreFramesLabel.transform.localPosition.y, 0);

			moneyDue.text = GetMoneyDueText();
		}

		if (game.NumPlayers == 1) 
		{
			playerScoreboard.gameObject.SetActive(true);
			playerScoreboard.Clear();
			// The bound is inclusive: frames 0 through CurrentFrame are drawn, so CurrentFrame 2
			// fills three frames.
			for (int i = 0; i <= game.CurrentFrame; i ++) 
			{
				playerScoreboard.UpdateFrame( i, game.CurrentPlayer.GetScore(i), game.CurrentPlayer.GetThrowResultsForFrame(i));
			}
		} 
		else 
		{
			playerScoreboard.gameObject.SetActive(false);
		}

		// Change depending on if it's the last frame or any frame
		Sprite frameSprite = null;
		// Frame index 6 is the only case that loads the alternate frame-count sprite.
		if( game.CurrentFrame == 6 )
		{
			frameSprite = Resources.Load("Menus/4", typeof(Sprite)) as Sprite;
		}
		else
		{
			frameSprite = Resources.Load ("Menus/3", typeof(Sprite)) as Sprite;
		}
		numberOfFrames.sprite = frameSprite;

		// Clears input left over from the previous screen, so an earlier select press does not
		// shorten the new countdown.
		controller.Clear();
		secondsRemaining = CountdownSeconds + 1;
		countdown.text = secondsRemaining.ToString();
		timer = Time.time + 1.0f;
		isActive = true;
	}

	public void DeActivate()
	{
		isActive = false;
		gameObject.SetActive(false);
	}

	public bool IsActive()
	{
		return isActive;
	}

	public int GetSecondsRemaining()
	{
		return secondsRemaining;
	}


	private void OnEnable()
	{
		EventManager.StartListening(EventManager.EventID.MONEY_ADDED, MoneyAdded);
	}
	
	private void OnDisable()
	{
		EventManager.StopListening(EventManager.EventID.MONEY_ADDED, MoneyAdded);
	}

	private void MoneyAdded()
	{
		// The coin sound plays only in money mode. In either mode the count returns to 31 without
		// a label change here, so the next tick shows 30.
		if( Adjustables.swipeCardOn == 0 ) coinSoundSource.Play();

		// reset the countdown every time a coin is added
		secondsRemaining = CountdownSeconds + 1;
	}

	private string GetMoneyDueText()
	{
		CoinManager coinManager = GameObject.Find("AppManager").GetComponent<CoinManager>();
		int moneyDueV = coinManager.GetMoneyDue();
		// The amount due is in cents: 250 becomes 2.50 and is formatted with the en-US culture as
		// $2.50, whatever the machine locale.
		return ((decimal)moneyDueV / 100).ToString("C2", new CultureInfo("en-US"));
	}

	private string GetSwipesDueText()
	{
		CoinManager coinManager = GameObject.Find("AppManager").GetComponent<CoinManager>();
		int moneyDueV = coinManager.GetMoneyDue();
		int swipesDueV = 0;

		if (Adjustables.threeFrameGame == 1)
		{
			// Integer division truncates: 250 due at a price of 100 shows 2 swipes.
			swipesDueV = moneyDueV / Adjustables.priceThreeFrame;
		}
		else
		{
			swipesDueV = moneyDueV / Adjustables.pricePerPlay;
		}

		return swipesDueV.ToString();
	}
}
