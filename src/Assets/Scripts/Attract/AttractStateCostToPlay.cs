/*
 * An attract-mode state that shows the cost-to-play screen for a fixed time and then moves on. The
 * constructor finds the screen under AttractModeCanvas and hides it. OnEnter starts the screen
 * with the duration. OnUpdate polls the screen each frame until it reports it is no longer active,
 * then deactivates it and calls ModeComplete on the manager.
 */
using UnityEngine;

public class AttractStateCostToPlay : FSMState<AttractManager>
{
    #region Public Methods
    public AttractStateCostToPlay()
        : base()
    {
        GameObject attractModeCanvas = GameObject.Find("AttractModeCanvas");
        GameObject gameObj = attractModeCanvas.transform.Find("CostToPlayScreen").gameObject;
        this.costToPlayScreen = gameObj.GetComponent<AttractCostToPlayScreen>();
        costToPlayScreen.gameObject.SetActive(false);
    }

    public override void OnEnter(AttractManager attractManager)
    {
        // Show "Cost To Play" screen
        costToPlayScreen.Activate(CostToPlayTimeInSeconds);
    }

    public override void OnExit(AttractManager attractManager)
    {

    }

    public override void OnUpdate(AttractManager attractManager)
    {
        // Loop until the screen is done
        if (!costToPlayScreen.IsActive())
        {
            // Turn off screen
            costToPlayScreen.DeActivate();
            attractManager.ModeComplete();
        }
    }

    public override string GetStateName()
    {
        return "AttractStateCostToPlay";
    }
    #endregion

    #region Private Fields
    /// <summary>
    /// Passed to the screen's Activate; the screen decides when it stops being active.
    /// </summary>
    private const int CostToPlayTimeInSeconds = 7;
    private AttractCostToPlayScreen costToPlayScreen;
    #endregion
}
