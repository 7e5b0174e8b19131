/*
 * Lets a player pick three initials with a trackball, one letter box at a time. Activate resets
 * every box to A and slides the panel on. Update then turns accumulated trackball motion into
 * letter steps on the active box. The select button or a 10 second idle timeout commits the letter
 * through NextInitial, which advances, or steps back on a '<' entry. After the third letter the
 * combined string is checked against forbiddenWords and the panel slides off, after which IsDone
 * turns true and GetInitials returns the result.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnterInitialsScreen : MonoBehaviour 
{
	private const float maxTimePerLetter = 10.0f;
	private const int numInitials = 3;
	/// <summary>
	/// Accumulated trackball travel that triggers one letter step; the same value is also used as
	/// the playback speed of both slide animations.
	/// </summary>
	private const float trackballMoveThreshold = 2.5f;

	private List<EnterInitialsTextBox> initialsTextBox;
	private float timer;
	private bool isDone;

	private State state;
	private int currentInitial;
	private string initialsString;
	private VirtualIOController controller;

	private Animation anims;
	/// <summary>
	/// Signed travel toward the next letter (positive) or the previous letter (negative); reset to
	/// zero after each step and on any frame without motion.
	/// </summary>
	private float trackballMove;
	private AudioSource audioSource;	// Audio source
	private AudioClip clickSoftSfx; 	// click soft audio sfx
	private AudioClip clickHardSfx; 	// click hard audio sfx
	private AudioClip slideInSfx; 		// slide-in audio sfx
	/// <summary>
	/// Lowercase three-letter strings; a finished entry whose lowercase form matches one has its
	/// last letter replaced.
	/// </summary>
	List<string> forbiddenWords = new List<string>(new string[]{
		"ass", "fuc", "fuk", "fuq", "fck", "dic", "dik", "fag", "ngr", "nig", 
		"cnt", "sht", "cum", "suk", "jiz", "gay", "vag", "jew", "tit", "fku", 
		"jap", "wop", "dyk", "kkk", "sex", "vaj", "vjn", "std", "lsd", "muf", 
		"pms", "nad", "wtf", "sob", "sfu"});
	private enum State
	{
		IDLE,
		SLIDE_ON,
		ENTER_INITIALS,
		SLIDE_OFF
	}

	void Awake()
	{
		gameObject.SetActive(false);

		initialsTextBox = new List<EnterInitialsTextBox>();

		initialsString = string.Empty;
		// Builds the box list from the children Initial1 to Initial3 in order, so index 0 is the
		// first initial.
		for (int i = 0 ; i < numInitials; i++)
		{
			string textBoxName = string.Format("Initial{0}", i+1);

			EnterInitialsTextBox textBox = transform.Find(textBoxName).GetComponent<EnterInitialsTextBox>();

			initialsTextBox.Add(textBox);

			initialsString += 'A';
		}

		anims = GetComponent<Animation>();

		InputManager inputManager = (InputManager) GameObject.Find("InputManager").GetComponent("InputManager");
		if (inputManager != null)
		{
			controller = inputManager.GetController();
			if (controller != null)
			{
				controller.Clear();
			}
		}

		audioSource = GetComponent<AudioSource>();	
		clickSoftSfx = Resources.Load("Audio/FX/FGB_ClickSofter") as AudioClip;
		clickHardSfx = Resources.Load("Audio/FX/FGB_ClickHarder") as AudioClip;
		slideInSfx = Resources.Load("Audio/FX/FGB_HUDEnters") as AudioClip;

		currentInitial = 0;
		trackballMove = 0;
		isDone = false;

		state = State.IDLE;
	}
	
	
	void Update() 
	{
		switch (state) 
		{
			case State.IDLE:
				break;

			case State.SLIDE_ON:
				if (!anims.IsPlaying("SlideOn")) 
				{
					ResetTimer();
					state = State.ENTER_INITIALS;
				}
				break;

			case State.ENTER_INITIALS:
				// Any trackball motion restarts the 10 second limit, so the timeout fires only
				// after 10 still seconds on one letter.
				if (controller.InputDeltaVector.magnitude > 0)
				{
					ResetTimer();
				}

				if (IsTimerExpired() || controller.IsActionSet(VirtualIOController.GameActions.SELECT_BUTTON)) 
				{
					audioSource.clip = clickHardSfx;
					audioSource.Play();

					// Done with the current character
					NextInitial();
				}
				else
				{
					Vector3 inputDelta = controller.InputDeltaVector;
					if (inputDelta.magnitude == 0)
					{
						trackballMove = 0.0f;
					}
					else
					{
						// Angles above 125 or below -125 count as backward and angles strictly
						// between -55 and 55 as forward. The bands between them add nothing but
						// still reach the threshold check. A change of direction restarts the
						// total from this frame's magnitude instead of subtracting from it.
						float angle = controller.InputVectorAngle;
						// -Y (reverse x angle)
						if ((angle > 125 && angle <= 180) || (angle < -125))
						{
							// if along both the x and y axis, overall movement is down or left  (down) 
							if (trackballMove > 0)
							{
								trackballMove = -inputDelta.magnitude;
							}
							else
							{
								trackballMove -= inputDelta.magnitude;
							}
						}
						//+Y (normal x angle)
						else if ((angle > -55 && angle < 55))
						{
							// if along both the x and y axis, overall movement is up or right (up)
							if (trackballMove < 0)
							{
								trackballMove = inputDelta.magnitude;
							}
							else
							{
								trackballMove += inputDelta.magnitude;
							}
						}
						// Example: forward deltas of 1.0 per frame total 1, 2, then 3, which
						// passes 2.5 on the third frame, steps one letter and resets the total.
						if (Mathf.Abs(trackballMove) > trackballMoveThreshold)
						{
							audioSource.clip = clickSoftSfx;
							audioSource.Play();
							
							if (trackballMove > 0)
							{
								// canGoBack is false only for the first box.
								bool canGoBack = (currentInitial != 0);
								initialsTextBox[currentInitial].NextLetter(canGoBack);
							}
							else
							{
								bool canGoBack = (currentInitial != 0);
								initialsTextBox[currentInitial].PreviousLetter(canGoBack);
							}
							trackballMove = 0;
						}
					}
				}	
				break;

			case State.SLIDE_OFF:
				if (!anims.IsPlaying("SlideOff")) 
				{
					isDone = true;
					state = State.IDLE;
				}
				break;

			default:
				break;
		} 
	}

	public  bool IsDone()
	{
		return isDone;
	}

	public void Activate(int playerNumber)
	{
		gameObject.SetActive(true);

		// Fetches the controller here if Awake did not find one.
		if (controller == null)
		{
			InputManager inputManager = (InputManager) GameObject.Find("InputManager").GetComponent("InputManager");
			controller = inputManager.GetController();
		}
		
		currentInitial = 0;
		isDone = false;
		trackballMove = 0.0f; 
		ResetTimer();

		controller.Clear();

		initialsString = string.Empty;
		for (int i = 0 ; i < numInitials; i++)
		{
			// Set the characters of the editable character
			initialsTextBox[i].SetChar('A');
			// Both the boxes and the cached string are reset, so GetInitials returns AAA until the
			// first commit.
			initialsString += 'A';
		}
		// Turn off all but the first
		foreach (EnterInitialsTextBox textBox in initialsTextBox)
		{
			textBox.DeActivate();
		}
		initialsTextBox[currentInitial].Activate();

		audioSource.clip = slideInSfx;
		audioSource.Play();

		anims["SlideOn"].speed = trackballMoveThreshold;
		anims.Play("SlideOn");
		state = State.SLIDE_ON;
	}

	public void DeActivate()
	{
		foreach (EnterInitialsTextBox textBox in initialsTextBox)
		{
			textBox.DeActivate();
		}
		anims["SlideOff"].speed = trackballMoveThreshold;
		anims.Play("SlideOff");
		gameObject.SetActive (false);
	}

	public string GetInitials()
	{
		return initialsString;
	}

	private void NextInitial()
	{
		// Commits the active box: a '<' entry resets that box to A and moves back one box, and
		// anything else moves forward. The string is rebuilt from every box each time, so letters
		// in boxes ahead of the cursor still count.
		initialsTextBox[currentInitial].DeActivate();

		// Check for going back
		if (initialsTextBox[currentInitial].GetText() == '<'.ToString()) // You have to cast the char to a string to get the < sign to work. =/
		{
			if (currentInitial >= 0)
			{
				initialsTextBox[currentInitial].SetChar('A');
				currentInitial--;
			}
		}
		else
		{
			currentInitial++;
		}

		initialsString = string.Empty;
		for (int i = 0; i < initialsTextBox.Count; i ++)
		{
			initialsString += initialsTextBox[i].GetText();
		}

		if (currentInitial < initialsTextBox.Count)
		{
			initialsTextBox[currentInitial].Activate();
		}
		else
		{
			string initialsLowerCase = initialsString.ToLower();

			if(forbiddenWords.Contains(initialsLowerCase))
			{
				// On a match the first two entered letters are kept and the third becomes A.
				initialsString = initialsString.Substring(0, 2) + 'A';
			}

			foreach (EnterInitialsTextBox textBox in initialsTextBox)
			{
				textBox.DeActivate();
			}

			anims.Play("SlideOff");
			state = State.SLIDE_OFF;
		}

		// Clearing input and restarting the timer keeps the committing press from being read again
		// and gives the next letter a full 10 seconds.
		controller.Clear();
		ResetTimer();
	}

	private void ResetTimer()
	{
		timer =  Time.time + maxTimePerLetter;
	}

	private bool IsTimerExpired()
	{
		// The comparison is strictly greater, so the letter commits on the first frame after the
		// 10 seconds have passed.
		return Time.time > timer;
	}
}
