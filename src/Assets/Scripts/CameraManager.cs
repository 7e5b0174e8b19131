/*
 * Switches between the game camera and a player camera for bowler celebrations. Start finds both
 * under the Cameras object, saves the player camera's starting pose and hides it.
 * SetupBowlerCelebration then shows the player camera posed for the celebrating character, and
 * EndBowlerCelebration restores the saved pose and switches back.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	private GameObject gameCamera;
	private GameObject playerCamera;
	private Vector3 playerCameraPos;
	private Vector3 playerCameraRot;

	private void Start() {
		GameObject cameraRoot = GameObject.Find("Cameras");
		gameCamera = cameraRoot.transform.Find("GameCamera").gameObject;
		playerCamera = cameraRoot.transform.Find("PlayerCamera").gameObject;
		playerCameraPos = playerCamera.transform.position;
		playerCameraRot = playerCamera.transform.localEulerAngles;

		playerCamera.SetActive(false);
	}

	private void Update() {
	}

	public void SetupBowlerCelebration( FamilyGuyCharacter celebrator, int celebrationIdx ) {
		gameCamera.SetActive(false);
		playerCamera.SetActive(true);

		// A negative celebrationIdx leaves the player camera wherever it currently is.
		if (celebrationIdx >= 0) {
			Vector3 cameraPos = celebrator.GetCelebrationCameraPos(celebrationIdx);
			Vector3 cameraRot = celebrator.GetCelebrationCameraRot(celebrationIdx);
			playerCamera.transform.position = cameraPos;
			playerCamera.transform.localEulerAngles = cameraRot;
		}
	}

	public void EndBowlerCelebration() {

		playerCamera.transform.position = playerCameraPos;
		playerCamera.transform.localEulerAngles = playerCameraRot;

		playerCamera.SetActive(false);
		gameCamera.SetActive(true);
	}

	private void OnEnable() {
		EventManager.StartListening(EventManager.EventID.START_GAME, StartGame);		
	}
	
	private void OnDisable() {
		EventManager.StopListening(EventManager.EventID.START_GAME, StartGame);		
	}

	private void StartGame(int numPlayers) {
	}
}
