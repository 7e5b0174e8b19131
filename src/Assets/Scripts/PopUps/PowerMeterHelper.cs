/*
 * Shows a hand rolling forward beside a full power meter. Update restarts the meter at full each
 * time the hand animation loops, which keeps the two in step.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================================================================
public class PowerMeterHelper : Helper
{
	Animator animator;
	PowerMeterIcon powerMeter;
	HandHelpObject hand;

	/// <summary>
	/// Hashed once per instance so Play is given an int rather than a state name.
	/// </summary>
	int rollForwardHash = Animator.StringToHash("RollForward");

	protected override void Awake()
	{
		base.Awake();
		animator = transform.Find("Hand").GetComponent<Animator>();
		powerMeter = transform.Find("PowerMeter").GetComponent<PowerMeterIcon>();
		hand = transform.Find("Hand").GetComponent<HandHelpObject>();
	}

	protected override void Update()
	{
		base.Update();
		if( hand.GetAnimLoopStart() )
		{
			powerMeter.Reset();
			// Reset comes first, then the fill is set back to full for the new loop.
			powerMeter.SetFillValue(1.0f);
		}
	}

	public override void Activate()
	{
		animator.Play(rollForwardHash);
		powerMeter.SetFillValue(1.0f);
		base.Activate();
	}

	//----------------------------------------------------------------------------------------
	protected override string GetAnnouncerVOString()
	{
		return "Audio/Announcer/FGB_Anncr_RollHarderFasterThrows";
	}
}
