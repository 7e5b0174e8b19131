using UnityEngine;

// The tournament's number of bowlers: 4 or 8.
public class MenuTournNumPlayers : MenuScreen {
    public MenuSelectableItem fourPlayers;
    public MenuSelectableItem eightPlayers;

    public override void Activate()
    {
        // Clear first, so activating again does not add the two items a second time.
        buttonGroup.Clear();
        buttonGroup.AddItem(fourPlayers, 0);
        buttonGroup.AddItem(eightPlayers, 1);
        buttonGroup.SetTrackballThreshold(8); // two choices, as on the game type menu
        currentSelection = 0;

        UpdateHighlights();
    }

    protected override void SelectionMade()
    {
        // Index 1 is eightPlayers, as added in Activate. Any other selection gives 4.
        Settings.Instance.NumTournamentPlayers = (currentSelection == 1) ? 8 : 4;

        EventManager.TriggerEvent(EventManager.EventID.MENU_COMPLETE, (int)MenuManager.Menu.MENU_TOURN_NUM_PLAYERS);
    }
}
