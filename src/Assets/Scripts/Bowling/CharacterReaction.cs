/*
 * Plays a per-bowler reaction. Activate picks a child object named from the character name and a
 * per-bowler counter, then starts its animation and audio. Update calls DeActviate once the layer
 * 0 animation reaches its end, which hides everything again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Experimental.Director;

public class CharacterReaction : MonoBehaviour {

	// Animator
	Animator charAnimation;

	// 反応音声
	AudioSource audioSource;

	// 反応Object
	GameObject reactObject;

	bool isPlaying;

	// 反応パターンインデックスプロパティ
	private int[] reactionIndex = new int[8];

	void Start () {
		gameObject.SetActive (false);
		isPlaying = false;
	}
	
	// 指定された反応処理
	void Update () {
		if (isPlaying) {
			// 終了時の検出
			if (charAnimation.GetCurrentAnimatorStateInfo (0).normalizedTime >= 1.0f) {
				DeActviate ();
			}
		}
	}

	// 反応開始処理
	public void Activate(Player player) {
		gameObject.SetActive (true);
		// The counter is read before it is incremented, so a bowler's first reaction looks up
		// React00 and the next looks up React01.
		string rName = string.Format ("{0}React{1:D2}", player.GetBowlerData ().CharacterName, reactionIndex [(int)player.GetBowlerData ().Bowler]);
		reactionIndex[(int)player.GetBowlerData().Bowler]++;
		// 存在しない場合は既定の反応を使う
		if (transform.Find (rName) == null && reactionIndex[(int)player.GetBowlerData().Bowler] != 0 && transform.Find (rName) == null) {
			rName = "ChrisReact01";
		}
		reactObject = transform.Find (rName).gameObject;
		reactObject.SetActive (true);

		charAnimation = reactObject.transform.Find ("ReactionAnim").GetComponent<Animator>();
		charAnimation.Play (rName);

		audioSource = reactObject.GetComponent<AudioSource> ();
		audioSource.Play ();
		isPlaying = true;
	}

	// 反応終了処理
	public void DeActviate() {
		audioSource.Stop ();
		charAnimation.Stop ();
		reactObject.SetActive (false);
		gameObject.SetActive (false);
		isPlaying = false;
	}

	public bool IsPlaying() {
		return isPlaying;
	}
}
