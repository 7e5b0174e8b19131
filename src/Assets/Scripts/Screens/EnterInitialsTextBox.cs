using UnityEngine;
using UnityEngine.UI;

// One letter of the initials: its Text cycles through A to Z (and "<", to go back to the letter
// before, in every box but the first), and blinks while it is the one being entered.
public class EnterInitialsTextBox : MonoBehaviour
{
	private const string Letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
	private const char BackChar = '<';
	private const float BlinkSeconds = 0.25f;

	private Text text;
	private char currentChar;
	private bool isActive;
	private float blinkTimer;

	void Awake()
	{
		text = GetComponent<Text>();
		currentChar = 'A';
		isActive = false;
	}

	void Update()
	{
		if (isActive && Time.time >= blinkTimer)
		{
			text.enabled = !text.enabled;
			blinkTimer = Time.time + BlinkSeconds;
		}
	}

	public void Activate()
	{
		isActive = true;
		text.enabled = true;
		blinkTimer = Time.time + BlinkSeconds;
	}

	public void DeActivate()
	{
		isActive = false;
		text.enabled = true;
	}

	// canGoBack: the "<" character is one of the choices
	public void NextLetter(bool canGoBack)
	{
		// With canGoBack, "<" follows Z and the next step wraps back to A. Without it, Z wraps to
		// A.
		string choices = canGoBack ? Letters + BackChar : Letters;
		int idx = choices.IndexOf(currentChar);
		SetChar(choices[(idx + 1) % choices.Length]);
	}

	public void PreviousLetter(bool canGoBack)
	{
		string choices = canGoBack ? Letters + BackChar : Letters;
		int idx = choices.IndexOf(currentChar);
		// A letter not among the choices, such as "<" when going back is not allowed, is treated
		// as A.
		if (idx < 0)
		{
			idx = 0;
		}
		// Adding the length keeps the index from going negative. From A with 27 choices,
		// (0+27-1)%27 = 26 gives "<".
		SetChar(choices[(idx + choices.Length - 1) % choices.Length]);
	}

	public void SetChar(char c)
	{
		currentChar = c;
		text.text = c.ToString();
		text.enabled = true;
		// Restarts the blink, so a new letter stays visible for a full BlinkSeconds.
		blinkTimer = Time.time + BlinkSeconds;
	}

	public string GetText()
	{
		return currentChar.ToString();
	}
}
