/*
 * An attract-mode state that shows the bracket of a finished tournament of a given player count.
 * OnEnter reads the player count from the current mode's ResourceFileName and picks the matching
 * bracket object. It then asks TournamentManager to load results for that size. If they load, the
 * bracket is shown for ten seconds; otherwise the mode completes at once. OnUpdate polls the
 * bracket until it is no longer active, then deactivates and hides it and completes.
 */
using UnityEngine;

public class AttractStateTournamentResults : FSMState<AttractManager>
{
    #region Public Methods
    public AttractStateTournamentResults()
        : base()
    {
    }

    public override void OnEnter(AttractManager attractManager)
    {
        string numPlayersText = attractManager.GetCurrentMode().ResourceFileName;
        // Convert.ToInt32 gives 0 for a null string and throws on text that is not a whole number.
        int numPlayers = System.Convert.ToInt32(numPlayersText);

        // Only 4 selects the four-player bracket; any other count, including 0, uses the
        // eight-player one.
        string bracketType = (numPlayers == 4) ? "TournamentBracket4" : "TournamentBracket8";

        // Grab references to the canvas objects
        GameObject attractModeCanvas = GameObject.Find("AttractModeCanvas");
        GameObject bracketObject = attractModeCanvas.transform.Find(bracketType).gameObject;
        tournamentBracketScreen = bracketObject.GetComponent<TournamentBracketScreen>();

        tournamentBracketScreen.gameObject.SetActive(false);

        // Show results of finished tournaments
        if (TournamentManager.Instance.LoadTournamentResults(numPlayers) == true)
        {
            tournamentBracketScreen.gameObject.SetActive(true);

            tournamentBracketScreen.Activate(null, FinishedTournamentTimeInSeconds);
        }
        // Nothing to show
        else
        {
            attractManager.ModeComplete();
        }
    }

    public override void OnExit(AttractManager attractManager)
    {
        
    }

    public override void OnUpdate(AttractManager attractManager)
    {
        // Loop until tournament results are done
        if (tournamentBracketScreen.IsActive() == false)
        {
            // Turn off bracket         
            tournamentBracketScreen.DeActivate();
            tournamentBracketScreen.gameObject.SetActive(false);

            // Go to next mode
            attractManager.ModeComplete();
        }
    }

    public override string GetStateName()
    {
        return "AttractStateTournamentResults";
    }
    #endregion

    #region Private Fields
    private const float FinishedTournamentTimeInSeconds = 10f;
    private TournamentBracketScreen tournamentBracketScreen;
    #endregion
}
