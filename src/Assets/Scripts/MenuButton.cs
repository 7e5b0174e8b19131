/*
 * Menu item that shows one of three sprites on its Image (normal, highlighted, disabled) and
 * raises MENU_SELECTION_MADE when chosen.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButton : MenuSelectableItem
{
    // sprite references
    public Sprite unHighlighted;
    public Sprite highlighted;
    public Sprite disabled;

    Image image;

    private void Awake()
    {
        image = GetComponent<Image>();
        isEnabled = true;
    }

    override public void HighlightOn()
    {
        // Highlight calls are ignored while the item is disabled, so the disabled sprite set by
        // SetEnabled stays shown.
        if (image != null && isEnabled)
        {
            image.sprite = highlighted;
        }
    }

    override public void HighlightOff()
    {
        if (image != null && isEnabled)
        {
            image.sprite = unHighlighted;
        }
    }

    override public void SetEnabled(bool isSelectable)
    {
        // The base call runs first so isEnabled already holds the new value when the sprite is
        // picked; enabling shows the unhighlighted sprite even if the item was highlighted.
        base.SetEnabled(isSelectable);
        if (image != null)
        {
            image.sprite = isEnabled ? unHighlighted : disabled;
        }
    }

    override public void Selected()
    {
        // nuthin special
        EventManager.TriggerEvent(EventManager.EventID.MENU_SELECTION_MADE);
    }
}
