/*
 * On entry, stops the bowling ambient sound, flashes all cabinet lights with an argument of 10,
 * and starts the 300 celebration. Each update polls the reaction manager; once the celebration has
 * stopped playing, it ends the celebration and moves to the throw complete state. GameManager is
 * looked up in the constructor, so it must exist when the state is made.
 */
using System;
using UnityEngine;

// A perfect game: the whole alley cheers the bowler, then the frame completes as usual
public class GameState300Game : FSMState<Bowling>
{
    private BowlerReactionManager reactionManager;

    public GameState300Game()
    {
        reactionManager = GameObject.Find("GameManager").GetComponent<BowlerReactionManager>();
    }

    public override void OnEnter(Bowling game)
    {
        AmbientManager ambientManager = GameObject.Find("GameManager").GetComponent<AmbientManager>();
        ambientManager.StopBowlingAmbient();

        CabinetManager cabinetManager = GameObject.Find("AppManager").GetComponent<CabinetManager>();
        cabinetManager.FlashAllLights(10);

        reactionManager.Start300Celebration(game);
    }

    public override void OnExit(Bowling game)
    {

    }

    public override void OnUpdate(Bowling game)
    {
        if (!reactionManager.Is300CelebPlaying())
        {
            reactionManager.End300Celebration(game);
            game.SetState(game.stateThrowComplete);
        }
    }

    public override String GetStateName()
    {
        return "State300Game";
    }
}
