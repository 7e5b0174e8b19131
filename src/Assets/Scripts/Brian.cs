/*
 * Gives the camera pose for this character's celebration and the character's display name from
 * BowlerData.characterNames. Only index 0 exists, and an out-of-range index is logged before the
 * array read.
 */
using UnityEngine;

public class Brian : FamilyGuyCharacter {
	private Vector3[] celebrationCameraPosition = { new Vector3(-1.76f, 0.71f, -3.52f) };
	private Vector3[] celebrationCameraRotation = { new Vector3(3.368f, 163, 0) };

	public override Vector3 GetCelebrationCameraPos( int celebrationIdx ) {
		if (celebrationIdx < 0 || celebrationIdx >= celebrationCameraPosition.Length) {
			Debug.Log("Brian.GetCelebrationCameraPos invalid index");
		}

		return celebrationCameraPosition[celebrationIdx];
	}

	public override Vector3 GetCelebrationCameraRot( int celebrationIdx ) {
		if (celebrationIdx < 0 || celebrationIdx >= celebrationCameraPosition.Length) {
			Debug.Log("Brian.GetCelebrationCameraRot invalid index");
		}

		return celebrationCameraRotation[celebrationIdx];
	}

	public override string GetName() { 
		return BowlerData.characterNames[(int)BowlerData.Character.BRIAN];
	}
}
