/*
 * An attract-mode entry state. When the previous game was an attract bowling game, it hands the
 * stored attract mode index back to the manager and ends attract bowling in Settings. It then
 * completes on its first update.
 */
using UnityEngine;

public class AttractStateStart : FSMState<AttractManager>
{
    #region Public Methods
    public override void OnEnter(AttractManager attractManager)
    {
        // When coming back from a bowling game, move to each attract mode after AGB
        if (Settings.Instance.IsAttractGame() == true)
        {
            attractManager.ReturnFromAttractBowl(Settings.Instance.AttractModeIndex);

            Settings.Instance.EndAttractBowling();
        }
    }

    public override void OnExit(AttractManager attractManager)
    {

    }

    public override void OnUpdate(AttractManager attractManager)
    {
        attractManager.ModeComplete();
    }

    public override string GetStateName()
    {
        return "AttractStateStart";
    }
    #endregion
}
