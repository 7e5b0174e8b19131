/*
 * Start finds the shared controller and hides the object; Activate shows it with Yes lit and
 * clears pending input. Each Update checks SELECT before any movement, so a press in the same
 * frame as a move answers with the old choice. Once SELECT turns IsActive false, IsPlayingAgain
 * keeps the answer until the next Activate; DeActivate only hides the object.
 */
using UnityEngine;

// Asks whether to play again: the trackball moves between "Yes" (left) and "No" (right), each
// shown lit by its child "Highlight", and SELECT answers. No answer means no.
public class PlayAgainScreen : MonoBehaviour
{
	private const float trackballMoveThreshold = 2.5f;

	private GameObject yesHighlight;
	private GameObject noHighlight;
	private VirtualIOController controller;
	private AudioSource audioSource;
	private bool isActive;
	private bool yesSelected;
	private bool isPlayingAgain;
	private float trackballMove;

	void Start()
	{
		InputManager inputManager = GameObject.Find("InputManager").GetComponent<InputManager>();
		controller = inputManager.GetController();
		yesHighlight = transform.Find("Yes/Highlight").gameObject;
		noHighlight = transform.Find("No/Highlight").gameObject;
		audioSource = GetComponent<AudioSource>();

		isActive = false;
		gameObject.SetActive(false);
	}

	void Update()
	{
		if (!isActive)
		{
			return;
		}

		if (controller.IsActionSet(VirtualIOController.GameActions.SELECT_BUTTON))
		{
			isPlayingAgain = yesSelected;
			isActive = false;
			controller.Clear();
			return;
		}

		// Trackball x deltas add up over frames, and the choice flips once the sum passes 2.5
		// either way: -1.0 then -1.8 gives -2.8, which selects Yes.
		trackballMove += controller.InputDeltaVector.x;
		if (trackballMove < -trackballMoveThreshold && !yesSelected)
		{
			Select(true);
		}
		else if (trackballMove > trackballMoveThreshold && yesSelected)
		{
			Select(false);
		}
		// The sum resets after any crossing, even one toward the side already chosen, so that push
		// does not count toward a later push the other way.
		if (Mathf.Abs(trackballMove) > trackballMoveThreshold)
		{
			trackballMove = 0.0f;
		}
	}

	public void Activate()
	{
		gameObject.SetActive(true);
		controller.Clear();

		trackballMove = 0.0f;
		isPlayingAgain = false;
		yesSelected = true;
		yesHighlight.SetActive(true);
		noHighlight.SetActive(false);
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

	public bool IsPlayingAgain()
	{
		return isPlayingAgain;
	}

	private void Select(bool yes)
	{
		yesSelected = yes;
		yesHighlight.SetActive(yes);
		noHighlight.SetActive(!yes);
		if (audioSource != null)
		{
			audioSource.Play();
		}
	}
}
