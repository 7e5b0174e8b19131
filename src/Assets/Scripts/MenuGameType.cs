/*
 * Game-type menu with two choices, single game at index 0 and tournament at index 1. Activate
 * loads both into the button group, and each highlight change swaps the helper graphic under
 * ButtonHelper. Selecting writes the choice to Settings.Instance.IsTournament and raises
 * MENU_COMPLETE with this menu's id.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class MenuGameType : MenuScreen
{
    public MenuSelectableItem singleGame;
    public MenuSelectableItem tournament;

    public Sprite helperText3Frame;
    public Sprite helperText10Frame;
    public Sprite helperTextTournament;

    public override void Activate()
    {
        buttonGroup.Clear();
        buttonGroup.AddItem(singleGame, 0);
        buttonGroup.AddItem(tournament, 1);
        buttonGroup.SetTrackballThreshold(8); // should be twice as fast since there are only two choices

        // Every activation resets the selection to single game, and the helper text is set before
        // the highlights are updated.
        currentSelection = 0;
        SetButtonHelperText(currentSelection);
        UpdateHighlights();
    }

    protected override void HighlightedItemChanged(int currSelection)
    {
        SetButtonHelperText(currSelection);
    }

    void SetButtonHelperText(int currSelection)
    {
        // Children are looked up by name on every call, so ButtonHelper, HelperText and
        // NoTicketsText must exist under this object.
        Transform helper = transform.Find("ButtonHelper");
    
        Image image = helper.transform.Find("HelperText").GetComponent<Image>();
        GameObject noTicketsText = helper.Find("NoTicketsText").gameObject;
        // Hidden first so the no-tickets note shows only while tournament is highlighted and
        // dispenseTickets is 1.
        noTicketsText.SetActive(false);

        if (currSelection == 0)
        {
            // threeFrameGame set to 1 shows the three-frame helper; any other value shows the
            // ten-frame one.
            if (Adjustables.threeFrameGame == 1)
            {
                image.sprite = helperText3Frame;
            }
            else
            {
                image.sprite = helperText10Frame;
            }
        }
        else if (currSelection == 1)
        {
            image.sprite = helperTextTournament;
            if (Adjustables.dispenseTickets == 1)
            {
                noTicketsText.SetActive(true);
            }
        }
    }

    override protected void SelectionMade()
    {
        // Any index other than 1 counts as a single game.
        if (currentSelection == 1)
        {
            Settings.Instance.IsTournament = true;
        }
        else
        {
            Settings.Instance.IsTournament = false;
        }
        EventManager.TriggerEvent(EventManager.EventID.MENU_COMPLETE, (int)MenuManager.Menu.MENU_GAME_TYPE);
    }
}
