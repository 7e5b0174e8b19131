/*
 * On entry, finds the first highlighted Club 300 entry, shows the list starting at it, and clears
 * the input. Each update waits for the screen to finish or for SELECT, then hands over to
 * GameStateEndOfGameScreen.PlayersGameOver. Exit deactivates and hides the screen and clears the
 * input again.
 */
using System;
using UnityEngine;

// After a 300 game: the Club 300 list with the player's new entry highlighted
public class GameStateClub300Screen : FSMState<Bowling>
{
    private Club300Screen club300Screen;
    private VirtualIOController controller;

    public GameStateClub300Screen()
    {
        GameObject screensObject = GameObject.Find("GameScreensCanvas");
        club300Screen = screensObject.transform.Find("Club300Screen").GetComponent<Club300Screen>();

        InputManager inputManager = (InputManager)GameObject.Find("InputManager").GetComponent("InputManager");
        controller = inputManager.GetController();
    }

    public override void OnEnter(Bowling game)
    {
        // The newest entries come first
        Int32 rank = 0;
        Int32 numEntries = HighScoresManager.Instance.Get300ClubCount();
        // Scans for the first highlighted index. With 5 entries and the highlight at index 2, rank
        // ends at 2; with no highlight, rank reaches numEntries, and the list then starts at 0.
        while (rank < numEntries && !Settings.Instance.IsClub300Highlighted(rank))
        {
            ++rank;
        }

        // The object is made active before Activate is called, and hidden again on exit.
        club300Screen.gameObject.SetActive(true);
        club300Screen.Activate(false, (rank < numEntries) ? rank : 0);
        controller.Clear();
    }

    public override void OnExit(Bowling game)
    {
        club300Screen.DeActivate();
        club300Screen.gameObject.SetActive(false);
        controller.Clear();
    }

    public override void OnUpdate(Bowling game)
    {
        if (club300Screen.IsDone() || controller.IsActionSet(VirtualIOController.GameActions.SELECT_BUTTON))
        {
            GameStateEndOfGameScreen.PlayersGameOver(game);
        }
    }

    public override String GetStateName()
    {
        return "StateClub300Screen";
    }
}
