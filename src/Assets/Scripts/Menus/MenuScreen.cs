using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Base for menu screens: input is polled each frame, and selections arrive through
/// MENU_SELECTION_MADE only while the component is enabled.
/// </summary>
public abstract class MenuScreen : MonoBehaviour {
    public enum SelectableDirection { VERTICAL, HORIZONTAL, GRID, FREE };

    protected VirtualIOController controller;
    protected MenuSelectableItemGroup buttonGroup;
    protected int currentSelection; // Index of the button we have chosen. Typically menus start with the top one being selected.
    protected SelectableDirection buttonReadDirection; // Determines how we parse controls when using switches
    public abstract void Activate(); // Ready up menu to be displayed

    private void Awake()
    {
        // Requires a scene object named InputManager with an InputManager component; buttonGroup
        // exists only after this runs.
        GameObject controllerObj = GameObject.Find("InputManager");
        InputManager input = (InputManager)controllerObj.GetComponent("InputManager");
        controller = input.GetController();
        buttonGroup = new MenuSelectableItemGroup(controller);
        buttonReadDirection = SelectableDirection.VERTICAL;
    }

	// Update is called once per frame
	protected virtual void Update () {
        // currentSelection is changed through ref; highlights and the callback refresh only when
        // the group reports a change.
        if(buttonGroup.UpdateSelection(buttonReadDirection, ref currentSelection))
        {
            UpdateHighlights();
            HighlightedItemChanged(currentSelection);
        }
	}

    protected virtual void OnEnable()
    {
        // Called when the GameObject (or script component) is activated
        EventManager.StartListening(EventManager.EventID.MENU_SELECTION_MADE, SelectionMade);
    }

    protected virtual void OnDisable()
    {
        // Called when the GameObject (or script component) is deactivated
        EventManager.StopListening(EventManager.EventID.MENU_SELECTION_MADE, SelectionMade);
    }

    protected abstract void SelectionMade();

    protected void UpdateHighlights()
    {
        for(int i = 0; i < buttonGroup.GetCount(); ++i)
        {
            // The selected item is highlighted even if disabled, while disabled unselected items
            // are left untouched.
            if(i == currentSelection)
            {
                // Highlight
                buttonGroup.GetSelectableItem(i).HighlightOn();
            }
            else
            {
                // Not highlighted
                // Disabled buttons will not be highlighted;
                if (buttonGroup.GetSelectableItem(i).IsEnabled())
                {
                    buttonGroup.GetSelectableItem(i).HighlightOff();
                }
            }
        }
    }

    // Allows derived classes to handle a triggered highlight changed event
    protected virtual void HighlightedItemChanged(int currSelection)
    {
    }
}
