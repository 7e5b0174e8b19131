/*
 * An attract-mode state that shows the high-score table when it has at least one entry and
 * otherwise completes at once. The screen found in the constructor stays hidden until OnEnter
 * activates it. OnUpdate polls IsDone, then deactivates and hides the screen and calls
 * ModeComplete.
 */
using UnityEngine;

public class AttractStateHighScores : FSMState<AttractManager>
{
    #region Public Methods
    public AttractStateHighScores()
        : base()
    {
        GameObject attractModeCanvas = GameObject.Find("AttractModeCanvas");
        GameObject gameObj = attractModeCanvas.transform.Find("HighScoresScreen").gameObject;
        this.highScoresScreen = gameObj.GetComponent<HighScoresScreen>();
        highScoresScreen.gameObject.SetActive(false);
    }

    public override void OnEnter(AttractManager attractManager)
    {
        HighScores highScores = HighScoresManager.Instance.GetHighScores();

        // With zero entries the screen stays hidden and the mode is completed straight from
        // OnEnter.
        if (highScores.GetNumberEntries() > 0)
        {
            highScoresScreen.gameObject.SetActive(true);
            highScoresScreen.Activate(true, 0);
        }
        else
        {
            // Nothing to show
            attractManager.ModeComplete();
        }
    }

    public override void OnExit(AttractManager attractManager)
    {

    }

    public override void OnUpdate(AttractManager attractManager)
    {
        // Show high scores until they are done
        if (highScoresScreen.IsDone())
        {
            // Deactivate runs before the GameObject is hidden, and only then is the manager told
            // the mode is over.
            highScoresScreen.DeActivate();
            highScoresScreen.gameObject.SetActive(false);
            attractManager.ModeComplete();
        }
    }

    public override string GetStateName()
    {
        return "AttractStateHighScores";
    }
    #endregion

    #region Private Fields
    private HighScoresScreen highScoresScreen;
    #endregion
}
