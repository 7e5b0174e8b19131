/*
 * Shows a player-number banner that animates in, holds for about two seconds or until select is
 * pressed, then animates out and hides itself. Start loads the digit sprites, finds the controller
 * and deactivates the object; Activate starts the sequence, Update steps the state machine each
 * frame, and DeActivate returns to IDLE. Callers poll IsActive and IsDisplayed to know when the
 * prompt is showing or finished.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PlayerPrompt : MonoBehaviour {
    private enum State {
        ANIM_IN_PLAYING,
        DISPLAY_WAIT,
        ANIM_OUT_PLAYING,
        IDLE,
    }

    private const float NumWaitSeconds = 2;
    private State state;

    private Image playerNumber;
    private List<Sprite> numbers;

    private Animation animPlayer;

    private float timer;
    private VirtualIOController controller;

    // Use this for initialization
    void Start () {
        numbers = new List<Sprite>();

        // Loads sprites Menus/1 to Menus/8, so numbers[pNumber] in Activate accepts pNumber 0 to
        // 7.
        for(int i = 0; i < 8; ++i) {
            string spriteName = string.Format("Menus/{0}", i + 1);
            Sprite sprite = (Sprite)Resources.Load(spriteName, typeof(Sprite));
            numbers.Add(sprite);
        }

        if (transform.Find ("PlayerNumber")) {
            playerNumber = transform.Find ("PlayerNumber").GetComponent<Image> ();
        } else {
            playerNumber = null;
        }

        InputManager iManager = GameObject.Find("InputManager").GetComponent<InputManager>();
        controller = iManager.GetController ();
        animPlayer = GetComponent<Animation>();
        state = State.IDLE;

        gameObject.SetActive (false);
    }

    // Update is called once per frame
    void Update () {
        switch (state) {
        case State.ANIM_IN_PLAYING:
            if (!animPlayer.IsPlaying("PlayerPromptIn")) {
                timer = Time.time + NumWaitSeconds;
                state = State.DISPLAY_WAIT;
            }
            break;
        case State.ANIM_OUT_PLAYING:
            if(!animPlayer.IsPlaying("PlayerPromptOut")) {
                DeActivate();
            }
            break;
        case State.DISPLAY_WAIT:
            // Either the two-second hold running out or a select press starts the out animation;
            // the press itself is cleared only when DeActivate runs.
            if(Time.time > timer || controller.IsActionSet(VirtualIOController.GameActions.SELECT_BUTTON)) {
                animPlayer.Play ("PlayerPromptOut");
                state = State.ANIM_OUT_PLAYING;
            }
            break;
        }
    }

    public bool IsActive() {
        return (state != State.IDLE);
    }

    public bool IsDisplayed() {
        return (state == State.DISPLAY_WAIT);
    }

    /// <summary>
    /// pNumber indexes the number sprites directly, so 0 shows Menus/1; clearing the controller
    /// drops input made before the prompt appeared.
    /// </summary>
    public void Activate(int pNumber = 0) {
        gameObject.SetActive (true);
        if (playerNumber != null) {
            playerNumber.sprite = numbers [pNumber];
        }

        animPlayer.Play ("PlayerPromptIn");
        controller.Clear ();
        state = State.ANIM_IN_PLAYING;
    }

    public void DeActivate() {
        controller.Clear ();
        state = State.IDLE;
        gameObject.SetActive (false);
    }
}
