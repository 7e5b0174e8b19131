using System;
using UnityEngine;

// Flies the game camera in (first throw of a frame), then slides the HUD on
public class GameStateCameraFlyIn : FSMState<Bowling>
{
    private const Single maxTimeForHUD = 1.5f;

    private UIManager uiManager;
    private GameCamera gameCamera;
    private Boolean hudSetup;
    private Single timer;

    public GameStateCameraFlyIn()
    {
        GameObject gameManager = GameObject.Find("GameManager");
        uiManager = gameManager.GetComponent<UIManager>();
        gameCamera = GameObject.Find("GameCamera").GetComponent<GameCamera>();
    }

    public override void OnEnter(Bowling game)
    {
        hudSetup = false;

        // PrepForThrow set up a fly-in only for the first throw of a frame
        if (game.GetCurrentThrow() == Bowling.THROW_NUMBER.FIRST_THROW)
        {
            gameCamera.FlyIn();
        }
    }

    public override void OnExit(Bowling game)
    {

    }

    public override void OnUpdate(Bowling game)
    {
        if (!hudSetup)
        {
            if (!gameCamera.IsFlyInPlaying())
            {
                uiManager.SetupHUDForThrow(game);
                timer = Time.time + maxTimeForHUD;
                hudSetup = true;
            }
        }
        else if (uiManager.IsHUDInPlace() || (Time.time > timer))
        {
            game.SetState(game.stateOnApproach);
        }
    }

    public override String GetStateName()
    {
        return "StateCameraFlyIn";
    }
}
