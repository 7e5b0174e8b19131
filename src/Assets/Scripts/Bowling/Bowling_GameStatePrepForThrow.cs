/*
 * Prepares each throw: updates the UI, removes fallen pins, sets up the throw on the game, picks a
 * camera fly-in, raises the sweeper if it is down, and starts the ambient sound. A fly-in name is
 * chosen only on the first throw of a frame; other throws pass an empty name. A bowler who has
 * earned a naked bowl detours through stateNakedBowlEarned with the camera fly-in queued after it.
 * Otherwise OnUpdate moves on to stateCameraFlyIn.
 */
using System;
using UnityEngine;

// Cues the game camera to fly in
public class GameStatePrepForThrow : FSMState<Bowling>
{
    private UIManager uiManager;
    private GameObject gameCamera;

    public GameStatePrepForThrow()
    {
        GameObject gameManager = GameObject.Find("GameManager");
        uiManager = (UIManager)gameManager.GetComponent("UIManager");
        gameCamera = GameObject.Find("GameCamera");
    }

    public override void OnEnter(Bowling game)
    {
        uiManager.PrepForThrow(game);

        Lane lane = GameObject.Find("lane_01").GetComponent<Lane>();
        // Fallen pins are cleared before SetupThrow, so the new throw starts from the pins still
        // standing.
        lane.RemoveDownPins();

        game.SetupThrow();

        GameCamera gameCamScript = gameCamera.GetComponent<GameCamera>();
        String cameraFlyInName = String.Empty;
        if (game.GetCurrentThrow() == Bowling.THROW_NUMBER.FIRST_THROW)
        {
            // startFrame is zero-based, as in the pin setter state: 0 in tournaments, otherwise
            // Adjustables.startFrame minus one.
            Int32 startFrame = Settings.Instance.IsTournament ? 0 : Adjustables.startFrame - 1;

            if ((game.CurrentFrame == startFrame) && 
                (game.CurrentPlayerIdx == 0) &&
                (!Settings.Instance.IsAttractGame()))
            {
                // The game-start fly-in and the announcer's welcome happen only for player 0 on
                // the starting frame, and never in attract games.
                cameraFlyInName = GameCamera.cameraFlyInGameStart;

                Announcer announcer = GameObject.Find("Announcer").GetComponent<Announcer>();
                announcer.Welcome();
            }
            else if (game.CurrentPlayer.IsBowlerNaked())
            {
                // The fly-ins are tried in order: game start, then naked bowler, then red pin at
                // index 0, then the short default.
                cameraFlyInName = GameCamera.cameraFlyInNaked;
            }
            else if (Adjustables.redPinGame == 1 && (game.GetRedPinIndex() == 0))
            {
                cameraFlyInName = GameCamera.cameraFlyInRedPin;
            }
            else
            {
                cameraFlyInName = GameCamera.cameraFlyInShort;
            }
        }
        // On second throws cameraFlyInName is still String.Empty.
        gameCamScript.SetupForThrow(cameraFlyInName);

        if(GameObject.Find("lane_01").GetComponent<Lane>().IsSweeperDown())
        {
            GameObject.Find("lane_01").GetComponent<Lane>().RaiseSweeperAndSetter();
        }

        if (game.CurrentPlayer.HasEarnedNakedBowl)
        {
            // The flag is cleared before the switch, so it fires once per award. The lights-off
            // and ambient steps below still run after this SetState.
            game.CurrentPlayer.SetEarnedNakedBowl(false);
            game.SetNextState(game.stateCameraFlyIn);
            game.SetState(game.stateNakedBowlEarned);
        }

        // Lights off
        if (!Settings.Instance.IsAttractGame())
        {
            CabinetManager cabinetManager = GameObject.Find("AppManager").GetComponent<CabinetManager>();
            cabinetManager.ArrowLightsAllOff();
        }

        // Start ambient music
        AmbientManager ambientManager = GameObject.Find("GameManager").GetComponent<AmbientManager>();
        ambientManager.PlayBowlingAmbient();
    }

    public override void OnExit(Bowling game)
    {
    }

    public override void OnUpdate(Bowling game)
    {
        // This moves to the fly-in on the next update, but not while the naked bowl flag is set.
        if (!game.CurrentPlayer.HasEarnedNakedBowl)
        {
            game.SetState(game.stateCameraFlyIn);
        }
    }

    public override String GetStateName()
    {
        return "StatePrepForThrow";
    }
}
