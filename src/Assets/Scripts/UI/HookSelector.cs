using UnityEngine;

// The HUD's hook indicator: its "Marker" child sits left or right of the middle as far as the hook is set.
public class HookSelector : UIObject
{
	/// <summary>
	/// Also used by HookSelectorIcon, so both markers share their spacing.
	/// </summary>
	public const float MarkerStepX = 10.0f;

	private Transform marker;

	protected override void Start()
	{
		base.Start();
		marker = transform.Find("Marker");
		SetHookValue(Bowler.straightHookIdx);
	}

	public override void StartGame(int numPlayers)
	{
		SetHookValue(Bowler.straightHookIdx);
	}

	public void SetHookValue(int value)
	{
		// Clamped to the hook range; the marker sits 10 units per step, so an index of 2 puts it
		// at x = 20.
		int hookValue = System.Math.Max(Bowler.fullLeftHookIdx, System.Math.Min(value, Bowler.fullRightHookIdx));
		marker.localPosition = new Vector3(hookValue * MarkerStepX, marker.localPosition.y, marker.localPosition.z);
	}
}
