/*
 * Lets an operator clear the high score, 300 club and tournament result stores, singly or all at
 * once. Each reset calls the matching manager, then replaces that button's label with a "nothing
 * saved" message. CreateMenu applies the same labels on entry to any store that is already empty.
 * Labels are found by fixed list positions, so those constants must follow the item order in
 * Awake.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class MenuClearScores : AdjustablesMenu {

    /// <summary>
    /// Positions in the menu list: 0 is the title, 1 a divider, then the three reset buttons in
    /// this order.
    /// </summary>
    private const int ResetHighScoresButtonIdx   = 2;
    private const int Reset300ClubButtonIdx      = 3;
    private const int ResetTournamentButtonIdx   = 4;

    /// <summary>
    /// Shown in place of a reset button's text once its store is empty. Nothing in this class sets
    /// the original text back.
    /// </summary>
    private string highScoresClearedMessage      = "No High Scores Saved";
    private string highScores300ClearedMessage   = "No 300 Club Scores Saved";
    private string tournamentResultsClearedMessage = "No Tournament Results Saved";

    public MenuClearScores() {}

    protected override void Awake() {
        base.Awake();

        menu = new List<AdjustablesItem>() {
            new ItemLabel("Reset Scores Menu", "Title"),
            new ItemDivider(),
            new ItemButton("Reset High Scores Screen", "ResetHighScoresButton", "Clear the High Scores leaderboard", "OnResetHighScores"),
            new ItemButton("Reset 300 Club Screen", "Reset300ClubButton", "Clear the Club 300 leaderboard", "OnReset300Club"),
            new ItemButton("Reset Tournament Results", "ResetTournamentButton", "Clear the latest tournament results", "OnResetTournamentResults"),
            new ItemButton("Reset ALL Saved Scores", "ResetAllButton", "Clear all high scores, Club 300 and Tournament Results", "OnResetAllScoresResults"),
            new ItemDivider(),
            new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
        };
    }

    /// <summary>
    /// The checks follow base.CreateMenu and read live counts from the managers, so entering the
    /// menu with a store already empty shows its cleared message.
    /// </summary>
    public override void CreateMenu() {
        base.CreateMenu();

        if (HighScoresManager.Instance.GetHighScoresCount() == 0) {
            SetHighScoresButtonCleared();
        }

        if (HighScoresManager.Instance.Get300ClubCount() == 0) {
            Set300ClubButtonCleared();
        }

        if (TournamentManager.Instance.AreTournamentResultsSaved() == false) {
            SetTournamentResultsButtonCleared();
        }
    }

    public override MethodInfo CreateMethod(string memberName) {
        return typeof(MenuClearScores).GetMethod(memberName);
    }

    //----------------------------------
    //
    //  ADJUSTABLE MANAGER FUNCTIONS
    //
    //----------------------------------
    public void OnResetHighScores() {
        HighScoresManager.Instance.ClearHighScores();
        SetHighScoresButtonCleared();
    }

    public void OnReset300Club() {
        HighScoresManager.Instance.Clear300HighScores();
        Set300ClubButtonCleared();
    }

    public void OnResetTournamentResults() {
        TournamentManager.Instance.RemoveResults();
        SetTournamentResultsButtonCleared();
    }

    /// <summary>
    /// Clears the three stores in the same order as the single buttons and relabels each one. The
    /// All button's own text is never changed.
    /// </summary>
    public void OnResetAllScoresResults() {
        HighScoresManager.Instance.ClearHighScores();
        SetHighScoresButtonCleared();

        HighScoresManager.Instance.Clear300HighScores();
        Set300ClubButtonCleared();

        TournamentManager.Instance.RemoveResults();
        SetTournamentResultsButtonCleared();
    }

    public void OnBack() {
        AdjustablesManager.instance.GoBack();
    }

    private void SetHighScoresButtonCleared() {
        menu[ResetHighScoresButtonIdx].SetText(highScoresClearedMessage);
    }

    private void Set300ClubButtonCleared() {
        menu[Reset300ClubButtonIdx].SetText(highScores300ClearedMessage);
    }

    private void SetTournamentResultsButtonCleared() {
        menu[ResetTournamentButtonIdx].SetText(tournamentResultsClearedMessage);
    }
}
