/*
 * Draws one player's ten-frame bowling scoreboard by writing into UI Text fields found among this
 * object's children. Awake builds one SingleFrameScoreboard per frame and fills its score and
 * throw slots by matching child object names. It also finds the optional name and avatar Images
 * and hides them until SetNameImage or SetAvatarImage shows them. Clear blanks every frame.
 * UpdateFrame then writes a single frame's total and throw marks ("X", "/" or pin counts), with
 * separate rules for the last frame. The Scoreboard class drives it by calling Clear and then
 * UpdateFrame for each frame up to the current one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PlayerScore : MonoBehaviour
{
    /// <summary>
    /// Holds the Text slots for one frame: an optional frame total plus three throw slots. Any slot
    /// may stay null when no matching child exists, so callers null-check before writing.
    /// </summary>
    protected class SingleFrameScoreboard
    {
        private Text score;
        /// <summary>
        /// Indexed 0..2 by throw number; Throw1..Throw3 read and write the same entries as indexes
        /// 0..2.
        /// </summary>
        private Text[] throws;

        public SingleFrameScoreboard(Text score, Text throw1, Text throw2, Text throw3)
        {
            this.score = score;

            // We need one throw UI element per possible throw.  In most rounds we will only
            // use 2 of the 3 but in the 10th frame, all 3 can be used.
            throws = new Text[3];
            throws[0] = throw1;
            throws[1] = throw2;
            throws[2] = throw3;
        }

        /// <summary>
        /// Returns null for a throw number outside 0..2 instead of throwing, but can also return
        /// null for a valid index whose slot was never filled.
        /// </summary>
        public Text GetThrow(int throwNum)
        {
            if (throwNum < 0 || throwNum >= throws.Length)
            {
                return null;
            }
            return throws[throwNum];
        }

        /// <summary>
        /// Ignores out-of-range throw numbers. It does not check the slot itself, so callers first
        /// confirm the Text is non-null.
        /// </summary>
        public void SetColor(int throwNum, Color colorToSet)
        {
            if (throwNum >= 0 && throwNum < throws.Length)
            {
                throws[throwNum].color = colorToSet;
            }
        }

        public Text Score
        {
            get { return score; }
            set { score = value; }
        }

        public Text Throw1
        {
            get { return throws[0]; }
            set { throws[0] = value; }
        }

        public Text Throw2
        {
            get { return throws[1]; }
            set { throws[1] = value; }
        }

        public Text Throw3
        {
            get { return throws[2]; }
            set { throws[2] = value; }
        }
    }

    /// <summary>
    /// Sets the size of scoreBoardText; the last index (framesThisGame - 1) gets the three-throw
    /// handling in UpdateFrame.
    /// </summary>
    private int framesThisGame;
    private Image nameImage;
    private Image avatar;
    /// <summary>
    /// One entry per frame, 0-based, so frame 1 on screen is index 0.
    /// </summary>
    private SingleFrameScoreboard[] scoreBoardText;

    // Use this for initialization
    void Awake()
    {
        framesThisGame = 10;

        Component[] texts = GetComponentsInChildren(typeof(Text));

        scoreBoardText = new SingleFrameScoreboard[framesThisGame];

        // Create the underlying Text fields
        for (int i = 0; i < framesThisGame; ++i)
        {
            // All boards are created first with empty slots so the name-matching loop below can
            // assign into any frame in any order.
            SingleFrameScoreboard newFrame = new SingleFrameScoreboard(null, null, null, null);
            scoreBoardText[i] = newFrame;
        }

        // Populate with the appropriate text fields
        foreach (Text text in texts)
        {
            // Child names are matched against 1-based labels. For example, a Text named "F3
            // Throw2" becomes scoreBoardText[2].Throw2. Texts whose names match no label are
            // ignored.
            for (int frameCnt = 0; frameCnt < framesThisGame; frameCnt++)
            {
                string fieldName = string.Format("F{0} Score", frameCnt + 1);

                if (text.name == fieldName)
                {
                    scoreBoardText[frameCnt].Score = text;
                    // Each Text fills at most one slot, so once a match is found the frame loop
                    // stops and the next Text is checked.
                    break;
                }

                fieldName = string.Format("F{0} Throw1", frameCnt + 1);
                if (text.name == fieldName)
                {
                    scoreBoardText[frameCnt].Throw1 = text;

                    break;
                }

                fieldName = string.Format("F{0} Throw2", frameCnt + 1);
                if (text.name == fieldName)
                {
                    scoreBoardText[frameCnt].Throw2 = text;

                    break;
                }

                fieldName = string.Format("F{0} Throw3", frameCnt + 1);
                if (text.name == fieldName)
                {
                    scoreBoardText[frameCnt].Throw3 = text;

                    break;
                }
            }
        }

        Transform nameTrans = transform.Find("Name");
        if (nameTrans != null)
        {
            nameImage = nameTrans.GetComponent<Image>();
            // The name and avatar stay hidden until a sprite is supplied, so empty player slots
            // show no placeholder.
            nameImage.gameObject.SetActive(false);
        }

        Transform avatarTrans = transform.Find("Avatar");
        if (avatarTrans != null)
        {
            avatar = avatarTrans.GetComponent<Image>();
            avatar.gameObject.SetActive(false);
        }
    }

    // Clear any data in the scorebaord
    public void Clear()
    {
        // Blanks the total and every present throw slot in each frame. It resets throw colours to
        // black, which undoes the red mark that UpdateFrame sets on a strike.
        for (int frameCnt = 0; frameCnt < framesThisGame; frameCnt++)
        {
            if (scoreBoardText[frameCnt].Score != null)
            {
                scoreBoardText[frameCnt].Score.text = string.Empty;
            }

            if (scoreBoardText[frameCnt].Throw1 != null)
            {
                scoreBoardText[frameCnt].Throw1.text = string.Empty;
                scoreBoardText[frameCnt].SetColor(0, Color.black);
            }

            if (scoreBoardText[frameCnt].Throw2 != null)
            {
                scoreBoardText[frameCnt].Throw2.text = string.Empty;
                scoreBoardText[frameCnt].SetColor(1, Color.black);
            }

            if (scoreBoardText[frameCnt].Throw3 != null)
            {
                scoreBoardText[frameCnt].Throw3.text = string.Empty;
                scoreBoardText[frameCnt].SetColor(2, Color.black);
            }
        }
    }

    public void SetNameImage(Sprite nameSprite)
    {
        if (nameImage != null)
        {
            nameImage.gameObject.SetActive(true);
            nameImage.sprite = nameSprite;
        }
    }

    public void SetAvatarImage(Sprite avatarSprite)
    {
        if (avatar != null)
        {
            avatar.gameObject.SetActive(true);
            avatar.sprite = avatarSprite;
        }
    }

    /// <summary>
    /// frameNum is 0-based. score is the running total for that frame, or -1 to leave the total
    /// unchanged. pinsThisFrame holds the throws made so far, in order. Throw slots are only ever
    /// written, never cleared, so callers run Clear before redrawing.
    /// </summary>
    public void UpdateFrame(int frameNum, int score, List<ThrowResult> pinsThisFrame)
    {
        // Out-of-range frames are logged and skipped rather than throwing.
        if (frameNum >= framesThisGame)
        {
            Debug.Log("Invalid frame passed into scoreboard - Frame: " + frameNum + " Frames This Game: " + framesThisGame);
            return;
        }


        // A score of -1 means no total is available yet, and the previous text is left in place.
        if (score != -1 && scoreBoardText[frameNum].Score != null)
        {
            scoreBoardText[frameNum].Score.text = score.ToString();
        }

        // With 10 frames this is index 9, where up to three throws are shown and strikes or spares
        // can come in any slot.
        if (frameNum == framesThisGame - 1)
        {
            // Handle the 10th frame special cases

            if (scoreBoardText[frameNum].Throw1 != null && 
                scoreBoardText[frameNum].Throw2 != null &&
                scoreBoardText[frameNum].Throw3 != null)
            {
                // on frame 10, number of throws can go up to 3.
                if (pinsThisFrame.Count >= 1)
                {
                    // The first throw shows "X" for all 10 pins and the pin count otherwise.
                    if (pinsThisFrame[0].NumPinsDown == 10)
                    {
                        scoreBoardText[frameNum].GetThrow(0).text = "X";
                    }
                    else
                    {
                        scoreBoardText[frameNum].GetThrow(0).text = pinsThisFrame[0].NumPinsDown.ToString();
                    }
                }

                if (pinsThisFrame.Count >= 2)
                {
                    // Traces for the second throw: [10,10] shows "X"; [0,10] shows "/" because 10
                    // after a miss is a spare; [7,3] shows "/"; [10,4] shows "4". For [10,0] the
                    // sum is 10, but the first throw was a strike, so it shows "0".
                    if (pinsThisFrame[1].NumPinsDown == 10)
                    {
                        if (pinsThisFrame[0].NumPinsDown == 0)
                        {
                            scoreBoardText[frameNum].GetThrow(1).text = "/";
                        }
                        else
                        {
                            scoreBoardText[frameNum].GetThrow(1).text = "X";
                        }
                    }
                    // check for second throw spare
                    else if (pinsThisFrame[0].NumPinsDown + pinsThisFrame[1].NumPinsDown == 10 &&
                        pinsThisFrame[0].NumPinsDown != 10)
                    {
                        scoreBoardText[frameNum].GetThrow(1).text = "/";
                    }
                    else
                    {
                        scoreBoardText[frameNum].GetThrow(1).text = pinsThisFrame[1].NumPinsDown.ToString();
                    }
                }

                if (pinsThisFrame.Count >= 3)
                {
                    // Traces for the third throw: [10,6,4] shows "/" because throws two and three
                    // make a spare after a strike; [10,10,10] and [7,3,10] show "X"; [7,3,8] shows
                    // "8".
                    if (pinsThisFrame[0].NumPinsDown == 10 && pinsThisFrame[1].NumPinsDown != 10 &&
                        pinsThisFrame[1].NumPinsDown + pinsThisFrame[2].NumPinsDown == 10)
                    {
                        scoreBoardText[frameNum].GetThrow(2).text = "/";
                    }
                    else if (pinsThisFrame[2].NumPinsDown == 10)
                    {
                        scoreBoardText[frameNum].GetThrow(2).text = "X";
                    }
                    else
                    {
                        scoreBoardText[frameNum].GetThrow(2).text = pinsThisFrame[2].NumPinsDown.ToString();
                    }
                }
            }
        }
        else
        {
            // Non-10th frame

            // strike, no 2nd throw is given.  Add a X to the 2nd throw
            if (pinsThisFrame.Count == 1 && pinsThisFrame[0].NumPinsDown == 10)
            {
                if (scoreBoardText[frameNum].Throw2 != null)
                {
                    // The front pin is red, we have an out.
                    if (pinsThisFrame[0].RedPinFront)
                    {
                        // A strike whose result has RedPinFront set turns the second-throw slot
                        // red. Clear later resets it to black.
                        scoreBoardText[frameNum].SetColor(1, Color.red);
                    }
                    // In frames 1-9 a strike is drawn only in the second slot, and the first slot
                    // stays blank.
                    scoreBoardText[frameNum].Throw2.text = "X";
                }
            }
            // spare, no 2nd throw is given.  Add a slash to the 2nd throw
            else if (pinsThisFrame.Count == 2 && (pinsThisFrame[0].NumPinsDown + pinsThisFrame[1].NumPinsDown) == 10)
            {
                // A two-throw total of 10 is a spare. For example, [6,4] shows "6" then "/".
                if (scoreBoardText[frameNum].Throw1 != null)
                {
                    scoreBoardText[frameNum].Throw1.text = pinsThisFrame[0].NumPinsDown.ToString();
                }

                if (scoreBoardText[frameNum].Throw2 != null)
                {
                    scoreBoardText[frameNum].Throw2.text = "/";
                }
            }
            else if (pinsThisFrame.Count == 1)
            {
                // A single throw that is not a strike shows only its count, because the frame is
                // still open.
                if (scoreBoardText[frameNum].Throw1 != null)
                {
                    scoreBoardText[frameNum].Throw1.text = pinsThisFrame[0].NumPinsDown.ToString();
                }
            }
            else if (pinsThisFrame.Count == 2)
            {
                // Two throws that miss a spare show both counts, for example [3,5] shows "3" and
                // "5". A list with zero or more than two entries writes no throw text in frames
                // 1-9.
                if (scoreBoardText[frameNum].Throw1 != null)
                {
                    scoreBoardText[frameNum].Throw1.text = pinsThisFrame[0].NumPinsDown.ToString();
                }

                if (scoreBoardText[frameNum].Throw2 != null)
                {
                    scoreBoardText[frameNum].Throw2.text = pinsThisFrame[1].NumPinsDown.ToString();
                }
            }
        }
    }
}
