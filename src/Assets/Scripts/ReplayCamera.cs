/*
 * Follows the bowling ball during a replay. BeginReplay shows the camera, aims it at the ball and
 * turns following on. Update then keeps it at x 0, height 0.2 and 1.7 behind the ball, with zero
 * rotation, until the ball's z passes 10.8.
 */
using UnityEngine;

public class ReplayCamera : MonoBehaviour {
	private const float DesiredDistFromBall = 1.7f;
	
	private GameObject		bowlingBall;
	private bool			cameraFollow;

	private void Awake() {
		bowlingBall = GameObject.Find("BowlingBall");
		cameraFollow = false;
	}

	private void Update() {
		if (cameraFollow) {
			Vector3 newPos = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
			newPos.x = 0;
			newPos.y = 0.2f;
			newPos.z = bowlingBall.transform.position.z - DesiredDistFromBall;
			transform.position = newPos;
			transform.localEulerAngles = new Vector3(0, 0, 0);

			if (bowlingBall.transform.position.z > 10.8f)
			{
				cameraFollow = false;
			}
		}
	}

	public void BeginReplay() {
		gameObject.SetActive(true);
		transform.LookAt(bowlingBall.transform);
		cameraFollow = true;
	}
}
