using UnityEngine;

// Base of the game screens that show for a while: Activate shows the screen for so many seconds,
// SELECT or the end of that time closes it (IsActive turns false), DeActivate hides it.
public class UIScreen : MonoBehaviour
{
	protected bool isActive;
	protected bool isPaused;
	protected VirtualIOController controller;
	protected float timer;

	protected virtual void Start()
	{
		InputManager inputManager = GameObject.Find("InputManager").GetComponent<InputManager>();
		controller = inputManager.GetController();
	}

	protected virtual void Update()
	{
		// A paused screen does not close, but its deadline does not move, so it can close on the
		// first frame after the pause.
		if (isPaused || !isActive)
		{
			return;
		}

		if (controller.IsActionSet(VirtualIOController.GameActions.SELECT_BUTTON) || Time.time >= timer)
		{
			// Only marks it done; the screen stays shown until DeActivate.
			isActive = false;
		}
	}

	public virtual void Activate(Bowling game, float seconds)
	{
		gameObject.SetActive(true);
		// Start has not run yet if the screen was inactive until now.
		if (controller == null)
		{
			InputManager inputManager = GameObject.Find("InputManager").GetComponent<InputManager>();
			controller = inputManager.GetController();
		}
		controller.Clear();

		// Zero or fewer seconds closes it on its first Update.
		timer = Time.time + seconds;
		isPaused = false;
		isActive = true;
	}

	public virtual void DeActivate()
	{
		isActive = false;
		gameObject.SetActive(false);
	}

	public bool IsActive()
	{
		return isActive;
	}
}
