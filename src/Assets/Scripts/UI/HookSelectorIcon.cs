using UnityEngine;

// The hook indicator of the hook helper: its "Marker" child sweeps left or right to show how the
// hook buttons set the hook.
public class HookSelectorIcon : MonoBehaviour
{
	/// <summary>
	/// Called each frame while held; at 60 frames a second, each call moves 0.25 of a step.
	/// </summary>
	private const float HookStepsPerSecond = 15.0f;

	private Transform marker;
	/// <summary>
	/// A float, so the marker glides between whole steps.
	/// </summary>
	private float hookValue;

	void Awake()
	{
		marker = transform.Find("Marker");
		Reset();
	}

	public void AddHookLeft()
	{
		SetHook(hookValue - HookStepsPerSecond * Time.deltaTime);
	}

	public void AddHookRight()
	{
		SetHook(hookValue + HookStepsPerSecond * Time.deltaTime);
	}

	public void Reset()
	{
		SetHook(Bowler.straightHookIdx);
	}

	private void SetHook(float value)
	{
		// Clamped to the same range as HookSelector.
		hookValue = Mathf.Clamp(value, Bowler.fullLeftHookIdx, Bowler.fullRightHookIdx);
		marker.localPosition = new Vector3(hookValue * HookSelector.MarkerStepX, marker.localPosition.y, marker.localPosition.z);
	}
}
