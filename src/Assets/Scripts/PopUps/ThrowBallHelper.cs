/*
 * Runs a two-stage throw demonstration. Activate shows the roll-back text and hand animation, and
 * the COMPLETE_BACKSWING event switches to the roll-forward text and animation. The event is heard
 * only while this component is enabled.
 */
using UnityEngine;

//========================================================================================
public class ThrowBallHelper : Helper
{
	GameObject rollBackText;
	GameObject rollForwardText;
	Animator animator;

	int rollForwardHash = Animator.StringToHash("RollForward");
	int rollBackHash = Animator.StringToHash("RollBack");

	protected override void Awake()
	{
		base.Awake();
		rollBackText = transform.Find("RollBackText").gameObject;
		rollForwardText = transform.Find("RollForwardText").gameObject;
		animator = transform.Find("Hand").GetComponent<Animator>();
	}

	void OnEnable ()
	{
		// HelperManager also receives this event and uses it to arm its reset-bowler timer; here
		// it only switches the displayed stage.
		EventManager.StartListening( EventManager.EventID.COMPLETE_BACKSWING, BowlerBackswingDone );
	}

	void OnDisable ()
	{
		EventManager.StopListening( EventManager.EventID.COMPLETE_BACKSWING, BowlerBackswingDone );
	}

	public override void Activate()
	{
		// Every activation restarts at the roll-back stage, even if an earlier activation reached
		// roll-forward.
		SetupBackswingHelp();
		base.Activate();
	}

	//----------------------------------------------------------------------------------------
	void BowlerBackswingDone()
	{
		SetupThrowHelp();
	}

	//----------------------------------------------------------------------------------------
	void SetupBackswingHelp()
	{
		// Exactly one of the two texts is visible at a time.
		rollForwardText.SetActive( false );
		rollBackText.SetActive( true );
		animator.Play( rollBackHash );
	}

	//----------------------------------------------------------------------------------------
	void SetupThrowHelp()
	{
		rollForwardText.SetActive( true );
		rollBackText.SetActive( false );
		animator.Play( rollForwardHash );
	}

	//----------------------------------------------------------------------------------------
	protected override string GetAnnouncerVOString()
	{
		return "Audio/Announcer/FGB_Anncr_RollBackWindUp";
	}
}
