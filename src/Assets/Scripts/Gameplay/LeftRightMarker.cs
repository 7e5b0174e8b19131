/*
 * Shows a marker whose pose follows the bowling ball's sideways position. It fades out when the
 * backswing starts and fades back in when the bowler is ready again. EventManager events set the
 * state, Update applies the fade or repositions the marker each frame, and PositionPointer turns
 * the ball's x position into a frozen frame of the LeftRightMarker animation.
 */
using UnityEngine;

public class LeftRightMarker : MonoBehaviour {
    private const float ScrollSpeedX = 0.0f;
    private const float ScrollSpeedY = 0.175f;
    private const float TimeToFade = 0.25f;

    private enum State { IDLE,      // Do nothing
                         POINTING,  // Ball is resting on left or right
                         FADE_OUT,  // Ball isn't resting on left or right and is fading out
                         FADE_IN    // Ball is now resting on left or right and is fading in
	}

    private State state;

    // Component references
    private GameObject bowlingBall;
    private Bowling game;

	void Start ()
    {
        bowlingBall = GameObject.Find("BowlingBall");
        PositionPointer();
        game = GameObject.Find("GameManager").GetComponent<Bowling>();
        state = State.IDLE;
	}

    void Update() {
        switch (state) {
            case State.IDLE:
                break;

            case State.POINTING:
                // Tracking pauses while the current bowler plays a time-out animation, so the
                // marker stays where it was.
                if (!game.CurrentBowler.IsTimeOutAnim()) {
                    PositionPointer();
                }
                break;

            case State.FADE_IN:
                Material fade_in_material = GetComponent<Renderer>().material;
                Color in_clr = fade_in_material.color;

                // Alpha grows by deltaTime / TimeToFade each frame, so a full fade takes about
                // 0.25 s; at 60 fps each frame adds about 0.067. The fade starts from the current
                // alpha, so a fade-in that interrupts a fade-out continues from the partial value.
                fade_in_material.color = new Color(in_clr.r, in_clr.g, in_clr.b, in_clr.a + ((Time.deltaTime / TimeToFade)));

                if (fade_in_material.color.a >= 1.0f) {
                    fade_in_material.color = new Color(in_clr.r, in_clr.g, in_clr.b, 1.0f);
                    SetState(State.POINTING);
                }

                PositionPointer();
                break;

            // The marker is not repositioned while fading out, so it stays where the ball was when
            // the backswing began.
            case State.FADE_OUT:
                Material fade_out_material = GetComponent<Renderer>().material;
                Color out_clr = fade_out_material.color;

                fade_out_material.color = new Color(out_clr.r, out_clr.g, out_clr.b, out_clr.a - ((Time.deltaTime / TimeToFade)));

                if (fade_out_material.color.a <= 0.0f) {
                    fade_out_material.color = new Color(out_clr.r, out_clr.g, out_clr.b, 0.0f);
                    SetState(State.IDLE);
                }
                break;
        }
    }

    public void PlayMarkerAudio()
    {
        AudioSource pm_audio = GetComponent<AudioSource>();
        AudioClip pm_clip = Resources.Load("Audio/FX/FGB_ClickSofter") as AudioClip;

        pm_audio.clip = pm_clip;
        pm_audio.Play();
    }

    void OnEnable() {
        //EventManager messages
        EventManager.StartListening(EventManager.EventID.START_BACKSWING, StartFadeOut);
        EventManager.StartListening(EventManager.EventID.READY_TO_THROW, StartFadeIn);
        EventManager.StartListening(EventManager.EventID.RESET_BACKSWING, StartFadeIn);
    }

    void OnDisable() {
        EventManager.StopListening(EventManager.EventID.START_BACKSWING, StartFadeOut);
        EventManager.StopListening(EventManager.EventID.READY_TO_THROW, StartFadeIn);
        EventManager.StopListening(EventManager.EventID.RESET_BACKSWING, StartFadeIn);
    }

    void StartFadeOut() {
        SetState(State.FADE_OUT);
    }

    void StartFadeIn() {
        // Positioning before the fade-in stops the marker from showing its old pose on the first
        // visible frame.
        PositionPointer();
        SetState(State.FADE_IN);
    }

    void SetState(State stateToSet) {
        state = stateToSet;
    }

    void PositionPointer() {
        float leftPos = Bowler.ClampBowlerRight;
        float totalDist = Bowler.ClampBowlerRight * 2.0f;
        // Shifting by ClampBowlerRight and dividing by twice that value maps x from
        // -ClampBowlerRight..+ClampBowlerRight onto 0..1. For example, with a clamp of 0.5, x =
        // 0.25 gives 0.75 / 1.0 = 0.75.
        float ballPos = bowlingBall.transform.position.x + leftPos;
        float percentageOfMove = ballPos / totalDist;
        Animation pm_animation = GetComponent<Animation>();
        pm_animation["LeftRightMarker"].normalizedTime = percentageOfMove;
        // Speed 0 holds the clip at the computed normalized time, so the animation works as a
        // lookup of marker poses instead of playing.
        pm_animation["LeftRightMarker"].speed = 0.0f;
        pm_animation.Play("LeftRightMarker");
    }
}
