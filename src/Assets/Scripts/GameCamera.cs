/*
 * Moves the main camera during a throw with a small state machine stepped in LateUpdate.
 * READY_TO_THROW and RESET_BACKSWING start tracking the ball sideways, and START_BACKSWING stops
 * it; both only happen when the lane marker adjustable is on. BALL_THROWN makes the camera wait
 * until the ball is far enough ahead, ease toward it, and then hold a fixed distance behind it.
 * SetupAnim poses a fly-in animation at its first key, FlyIn plays it, and Reset returns to the
 * pose saved in Start.
 */
using UnityEngine;
public class GameCamera : MonoBehaviour
{
	public enum State {
		IDLE,
		BOWLER_ON_APPROACH,
		WAIT_FOR_BALL,
		CATCH_UP_TO_BALL,
		FOLLOW_BALL
	}
	
	/// <summary>
	/// The camera stops moving forward once its z reaches this value.
	/// </summary>
	private const float CameraZMax = 3.0f;
	private const float MoveSmoothingTime = 0.12f;
	/// <summary>
	/// The camera waits until the ball is this far ahead, then closes in until it is within
	/// DesiredDistFromBall.
	/// </summary>
	private const float BallDistanceBeforeMoving = 4.8f;
	private const float DesiredDistFromBall = 3.6f;
	/// <summary>
	/// The height the camera lowers toward while it moves with the ball.
	/// </summary>
	private const float CameraYDrop = 0.85f;

	private State							cameraState;
	private Vector3							resetPosition;
	private Quaternion						resetRotation;
	private Ball							bowlingBall;
	private Bowling							game;
	private Animation						cameraAnim;
	/// <summary>
	/// Set by SetupAnim. FlyIn plays this name, so StartGame or SetupForThrow must have set it
	/// first.
	/// </summary>
	private string							currentFlyInAnimation;
	
	public static string cameraFlyInGameStart = "CameraGameIntro";
	public static string cameraFlyInShort = "CameraFlyIn02";
	public static string cameraFlyInNaked = "CameraFlyInNaked";
	public static string cameraFlyIn300Game = "FlyThrough300Game";
	public static string cameraFlyInRedPin = "RedPinFlyIn";

	private void Start() {
		// find the ball in hierarchy and store off
		cameraState		= State.IDLE;
		cameraAnim		= GetComponent<Animation>();
		resetPosition	= transform.position;
		resetRotation	= transform.rotation;
		GameObject go = GameObject.Find("BowlingBall");
		if (go) {
			bowlingBall = (Ball) go.GetComponent("Ball");
		} else {
			Debug.LogError("cannot get bowling ball from scene", go);
		}
		
		game = GameObject.Find("GameManager").GetComponent<Bowling>(); 
		// Poses the opening fly-in at its first key before anything plays.
		StartGame();
	}
	
	private void LateUpdate() {
		// depending upon the current FSM state we will do different things
		switch (cameraState) {

		// Any unknown state falls through to IDLE and leaves the camera where it is.
		default:
        case State.IDLE:
			break;
		
		case State.BOWLER_ON_APPROACH:
			// Follows the ball's x while the bowler approaches, except during the time-out
			// animation.
			if (!game.CurrentBowler.IsTimeOutAnim()) {
				transform.position = new Vector3 (bowlingBall.transform.position.x, transform.position.y, transform.position.z);
			}
			break;

        case State.WAIT_FOR_BALL:
			// figure out how far the ball is from the camera
			float cameraDistanceFromBall = bowlingBall.transform.position.z - transform.position.z;
			if (cameraDistanceFromBall >= BallDistanceBeforeMoving) {
				SetState(State.CATCH_UP_TO_BALL);
			}
			break;

        case State.CATCH_UP_TO_BALL:
			// move the camera
			Vector3 newPos = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
			float oldCamPos = transform.position.z;
			// The Lerp factor is deltaTime * 2, so at 60 fps the camera closes about a thirtieth
			// of the gap each frame.
			float newCamPos = Mathf.Lerp (transform.position.z, bowlingBall.transform.position.z - DesiredDistFromBall, Time.deltaTime * 2.0f);
			if (oldCamPos < CameraZMax) {
				newPos.z = newCamPos;
			}
			
			if (newPos.y > CameraYDrop) {
				// vel starts at zero every frame, so SmoothDamp begins from rest each time. The
				// result is only kept if it lowers the camera.
				float vel = 0.0f;
				float prevCamPos = newPos.y;
				float newCamYPos = Mathf.SmoothDamp (newPos.y, CameraYDrop, ref vel, 0.11f);
				if (newCamYPos < prevCamPos) {
					newPos.y = newCamYPos;
				}
			}
			transform.position = newPos;

			// see if the camera has caught up to the ball yet
			cameraDistanceFromBall = bowlingBall.transform.position.z - transform.position.z;
			if (cameraDistanceFromBall <= DesiredDistFromBall) {
				SetState(State.FOLLOW_BALL);
			}
			break;

        case State.FOLLOW_BALL:
			 // move the camera
			Vector3 newPos2 = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
			if (transform.position.z < CameraZMax) {
				// Once caught up, the camera sits exactly DesiredDistFromBall behind the ball
				// until its z reaches CameraZMax.
				newPos2.z = bowlingBall.transform.position.z - DesiredDistFromBall;
			}

			if (newPos2.y > CameraYDrop) {
				float vel = 0.0f;
				float prevCamPos = newPos2.y;
				float newCamYPos = Mathf.SmoothDamp (newPos2.y, CameraYDrop, ref vel, 0.11f);
				if (newCamYPos < prevCamPos) {
					newPos2.y = newCamYPos;
				}
			}
			transform.position = newPos2;
			break;
		}	
	}

	public void StartGame() {
		if (cameraAnim != null) {
			if (Settings.Instance.IsAttractGame()) {
				SetupAnim (cameraFlyInShort);
			}
			else {
				SetupAnim (cameraFlyInGameStart);
			}
		}
	}

	public void Reset() {
		// Stops any running fly-in so it can't move the camera after the pose is restored.
		if (cameraAnim.isPlaying) {
			cameraAnim.Stop();
		}
		transform.position = resetPosition;
		transform.rotation = resetRotation;
	}
	
	public void FlyIn() {
		// Speed is set back to 1 because SetupAnim froze the clip at speed 0.
		cameraAnim[currentFlyInAnimation].speed = 1.0f;
		cameraAnim.Play( currentFlyInAnimation );	
	}
	
	public bool IsFlyInPlaying() {
		bool flyInPlaying = false;
		if (cameraAnim != null) {
			flyInPlaying = cameraAnim.isPlaying;
		}
		return flyInPlaying;
	}
	
	public void SetupForThrow(string animToSetup) {
		// An empty name restores the saved pose instead of posing a fly-in. The camera always
		// returns to IDLE.
		if (animToSetup != string.Empty) {
			SetupAnim(animToSetup);
		}
		else {
			Reset();
		}
		SetState( State.IDLE );
	}

	public void Setup300Celebration()
	{
		// Plays the clip directly, without the freeze-and-sample step used by SetupAnim.
		cameraAnim.Play( cameraFlyIn300Game );	
		SetState( State.IDLE );
	}	

	public void SnapTo300Bowler()
	{
		transform.position = new Vector3( 0.178f, 1.2f, -12.62f );
		transform.localEulerAngles = new Vector3( 6.0f, 4.0f, 0.0f );
	}

	private void OnEnable() {
		EventManager.StartListening(EventManager.EventID.BALL_THROWN, ThrowTriggered);
		EventManager.StartListening(EventManager.EventID.READY_TO_THROW, BowlerOnApproach);
		EventManager.StartListening(EventManager.EventID.RESET_BACKSWING, BowlerOnApproach);
		EventManager.StartListening(EventManager.EventID.START_BACKSWING, BowlerStartBackswing);
	}

	private void OnDisable() {
		EventManager.StopListening(EventManager.EventID.BALL_THROWN, ThrowTriggered);
		EventManager.StopListening(EventManager.EventID.READY_TO_THROW, BowlerOnApproach);
		EventManager.StopListening(EventManager.EventID.RESET_BACKSWING, BowlerOnApproach);
		EventManager.StopListening(EventManager.EventID.START_BACKSWING, BowlerStartBackswing);
	}

	private void ThrowTriggered() {
		SetState(State.WAIT_FOR_BALL);
	}

	private void BowlerOnApproach() {
		if (Adjustables.useLaneLeftRightMarker == 1) {
			SetState(State.BOWLER_ON_APPROACH);
		}
	}

	private void BowlerStartBackswing() {
		if (Adjustables.useLaneLeftRightMarker == 1) {
			SetState(State.IDLE);
		}
	}

	private void SetupAnim(string animToSet) {
		AnimationState animState = cameraAnim[animToSet];
		animState.enabled = true;
		animState.weight = 1f;
		animState.normalizedTime = 0f;
		animState.time = 0f;
		// Speed 0 plus Sample puts the camera at the clip's first frame without advancing it,
		// until FlyIn plays it.
		animState.speed = 0f;
		cameraAnim.Sample();
		currentFlyInAnimation = animToSet;
	}

	private void SetState( State newState ) {
		cameraState = newState;
	}
}
