/*
 * Marks the frames skipped before the configured start frame and shows that frame's number sprite.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class StartFrameHelper : MonoBehaviour {
    private List<GameObject> frames;
    private Image startFrame;

    // Use this for initialization
    void Awake () {
        frames = new List<GameObject> ();

        // Children X1 to X9 fill frames[0] to frames[8].
        for (int i = 0; i < 9; ++i) {
            string frameName = string.Format ("X{0}", i + 1);
            GameObject frame = transform.Find (frameName).gameObject;
            if (frame != null) {
                frames.Add (frame);
            }
        }

        startFrame = transform.Find ("StartFrame").GetComponent<Image> ();
    }

    public void Activate () {
        // With startFrame 4, X1 to X3 are shown, the rest hidden, and Menus/4 becomes the sprite;
        // at 1 or below nothing changes.
        if (Adjustables.startFrame > 1) {
            for (int i = 0; i < 9; ++i) {
                if (i < Adjustables.startFrame - 1) {
                    frames [i].SetActive (true);
                }

                else {
                    frames [i].SetActive (false);
                }
            }

            string spriteName = string.Format ("Menus/{0}", Adjustables.startFrame);
            Sprite sprite = (Sprite)Resources.Load (spriteName, typeof(Sprite));

            // A missing sprite leaves the current image in place.
            if (sprite != null) {
                startFrame.sprite = sprite;
            }
        }
    }
}
