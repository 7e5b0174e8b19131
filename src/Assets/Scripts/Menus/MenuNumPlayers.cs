/*
 * Player-count screen. Activate refills the button group with four items keyed by PlayersSettings
 * values, preselects one player and shows or hides two helper panels based on adjustables.
 * SelectionMade converts the chosen index into a player count and reports MENU_NUM_PLAYERS
 * complete.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuNumPlayers : MenuScreen {
    public MenuSelectableItem onePlayer;
    public MenuSelectableItem twoPlayers;
    public MenuSelectableItem threePlayers;
    public MenuSelectableItem fourPlayers;

    public override void Activate()
    {
        buttonGroup.Clear();
        buttonGroup.AddItem(onePlayer, (int)Settings.PlayersSettings.ONE_PLAYER);
        buttonGroup.AddItem(twoPlayers, (int)Settings.PlayersSettings.TWO_PLAYERS);
        buttonGroup.AddItem(threePlayers, (int)Settings.PlayersSettings.THREE_PLAYERS);
        buttonGroup.AddItem(fourPlayers, (int)Settings.PlayersSettings.FOUR_PLAYERS);
        buttonGroup.SetTrackballThreshold(9.0f);
        // The selection resets to one player on every activation.
        currentSelection = (int)Settings.PlayersSettings.ONE_PLAYER;

        UpdateHighlights();

        StartFrameHelper startFrameHelp = transform.Find("StartFrameHelper").GetComponent<StartFrameHelper>();
        // The start-frame helper appears only when play starts after the first frame.
        if(Adjustables.startFrame > 1)
        {
            startFrameHelp.Activate();
        }
        else
        {
            startFrameHelp.gameObject.SetActive(false);
        }

		GameObject ticketHelp = transform.Find("TicketHelper").gameObject;
		// The ticket hint appears only when e-tickets and dispensing are on but no tickets are
		// dispensed automatically.
		if(Adjustables.eTicketsUsed == 1 && Adjustables.dispenseTickets == 1 && Adjustables.autoTickets == 0)
		{
			ticketHelp.SetActive(true);
		}
		else
		{
			ticketHelp.SetActive(false);
		}
    }

    protected override void SelectionMade()
    {
        // +1 because the enum has 0 based index, and NumPlayers is one based for display purposes
        int numPlayersSelected = currentSelection + 1;
        // Range check
        if (numPlayersSelected >= 1 && numPlayersSelected <= Settings.Instance.MaxPlayers)
        {
            Settings.Instance.NumPlayers = numPlayersSelected;
        }

        EventManager.TriggerEvent(EventManager.EventID.MENU_COMPLETE, (int)MenuManager.Menu.MENU_NUM_PLAYERS);
    }
	
	
}
