/*
 * Plays the strike replay with music and lets SELECT skip it. When the replay reports complete, it
 * fades the music, hides the in-a-row graphic and moves to throw complete. For strikes, the
 * "StrikesInARow" graphic appears one second into the replay and is hidden once its animation
 * stops.
 */
using System;
using UnityEngine;

public class GameStateReplay : FSMState<Bowling>
{
    private ReplayPlaybackManager replayPlaybackManager;
    private Single timer;
    private ScreenGraphic screenGraphic;
    /// <summary>
    /// This is set once the in-a-row graphic has been activated, so it shows at most once per
    /// entry.
    /// </summary>
    private Boolean inARowPlaying;
    private VirtualIOController controller;

    public GameStateReplay()
    {
        replayPlaybackManager = GameObject.Find("ReplayManager").GetComponent<ReplayPlaybackManager>();
        GameObject screenGraphicObject = GameObject.Find("ScreenGraphicCanvas");
        screenGraphic = screenGraphicObject.transform.Find("StrikesInARow").GetComponent<ScreenGraphic>();

        // Get the controller
        InputManager inputManager = (InputManager)GameObject.Find("InputManager").GetComponent("InputManager");
        controller = inputManager.GetController();
    }

    public override void OnEnter(Bowling game)
    {
        // Music
        MusicManager musicManager = GameObject.Find("MusicManager").GetComponent<MusicManager>();
        musicManager.PlayMusic(MusicManager.Clips.MUSIC1, 0.5f);

        replayPlaybackManager.StartReplay(ReplayPlaybackManager.ReplayType.STRIKE);
        // The absolute time after which the in-a-row graphic may appear, one second after the
        // replay starts.
        timer = Time.time + 1.0f;
        inARowPlaying = false;
    }

    public override void OnExit(Bowling game)
    {

    }

    public override void OnUpdate(Bowling game)
    {
        if (controller.IsActionSet(VirtualIOController.GameActions.SELECT_BUTTON))
        {
            // The completion check below handles the exit after a skip. Every update on which
            // SELECT is set adds to replaysSkipped.
            replayPlaybackManager.StopReplay();
            Audits.replaysSkipped++;
        }

        if (replayPlaybackManager.IsReplayComplete())
        {
            // Music
            MusicManager musicManager = GameObject.Find("MusicManager").GetComponent<MusicManager>();
            musicManager.FadeOut(0.2f);

            screenGraphic.DeActivate();
            game.SetState(game.stateThrowComplete);
        }
        // Only strikes are eligable for a 3 in a row graphic
        else if (game.CurrentPlayer.IsStrike(game.CurrentFrame, (int)game.GetCurrentThrow()))
        {
            // The graphic is activated only after the one-second delay. Once its animation stops,
            // it is deactivated, and inARowPlaying keeps it from starting again.
            if (!inARowPlaying)
            {
                if (Time.time > timer)
                {
                    screenGraphic.Activate(game.CurrentPlayer);
                    inARowPlaying = true;
                }
            }
            else if (!screenGraphic.IsPlaying())
            {
                screenGraphic.DeActivate();
            }
        }
    }

    public override String GetStateName()
    {
        return "GameStateReplay";
    }
}
