/*
 * On entry, celebrates only when the current bowler has a FamilyGuyCharacter, starting the strike
 * celebration with a 10 second limit. The celebration ends when it finishes playing, when the
 * limit passes, or when SELECT is pressed. A bowler without one falls through on the first update.
 * Either way, the game moves to the state set earlier through SetNextState.
 */
using System;
using UnityEngine;

// The bowler at the lane celebrates (his own camera view), the seated bowlers react; then the next state set
public class GameStateBowlerCelebrate : FSMState<Bowling>
{
    private const Single maxCelebrateSeconds = 10.0f;

    private BowlerReactionManager reactionManager;
    private VirtualIOController controller;
    private Boolean isCelebrating;
    private Single timer;

    public GameStateBowlerCelebrate()
    {
        reactionManager = GameObject.Find("GameManager").GetComponent<BowlerReactionManager>();

        InputManager inputManager = (InputManager)GameObject.Find("InputManager").GetComponent("InputManager");
        controller = inputManager.GetController();
    }

    public override void OnEnter(Bowling game)
    {
        // Only the characters with their own celebrations have one
        isCelebrating = (game.CurrentBowler.GetComponent<FamilyGuyCharacter>() != null);
        if (isCelebrating)
        {
            reactionManager.StartStrikeCelebration();
            timer = Time.time + maxCelebrateSeconds;
            // Clearing drops any SELECT press already latched, so an earlier press cannot end the
            // celebration on its first update.
            controller.Clear();
        }
    }

    public override void OnExit(Bowling game)
    {
        controller.Clear();
    }

    public override void OnUpdate(Bowling game)
    {
        if (!isCelebrating || !reactionManager.IsCelebrationPlaying() || (Time.time > timer) ||
            controller.IsActionSet(VirtualIOController.GameActions.SELECT_BUTTON))
        {
            // EndStrikeCelebration is called only when a celebration was actually started.
            if (isCelebrating)
            {
                reactionManager.EndStrikeCelebration();
            }
            game.SetState(game.GetNextState());
        }
    }

    public override String GetStateName()
    {
        return "StateBowlerCelebrate";
    }
}
