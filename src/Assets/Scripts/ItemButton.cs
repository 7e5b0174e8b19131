/*
 * Builds a selectable menu button from a prefab, connects its click to the owning menu's named
 * callback, and redraws its caption from the linked value. Create must run first. It fills the
 * button and color fields that SetHighlight and Selected use, and it gives the object the name
 * that the text updates look up with GameObject.Find.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ItemButton : AdjustablesItem
{
    private Button button;
    private Color normalColor;
    private Color highlightedColor;

    public ItemButton(string text, string objName, string help = "", string callbackName = "", AdjustablesItem.Type subType = AdjustablesItem.Type.NONE,
                      string itemLinkName = "", ulong skip = 0, ulong min = 0, ulong max = 0, ulong def = 0) :
        base (text, objName, help, callbackName, subType, itemLinkName, skip, min, max, def)
    {
        // A nonzero step makes the item editable. For example, the Dispense Cards entry passes
        // step 1 with range 0 to 1.
        isSelectable = true;

        // If skip is set to something, then we want to be editable
        if (skip != 0)
        {
            isEditable = true;
        }
    }

    public override GameObject Create(AdjustablesMenu owner)
    {
        button = GameObject.Instantiate(AdjustablesManager.instance.buttonPrefab);
        button.name = objectName;
        button.GetComponentInChildren<Text>().text = GetButtonText();
        // Registers the menu's callback on the click event, so Selected's onClick.Invoke runs the
        // same handler as a real press.
        owner.AddButtonListener(button, callback);

        // Save highlight/normal colors
        ColorBlock cb = button.colors;
        // Kept so SetHighlight can swap the normal color between these two saved values.
        normalColor = cb.normalColor;
        highlightedColor = cb.highlightedColor;

        return button.gameObject;
    }

    protected override void UpdateTextByValue()
    {
        // The lookup is by name, so object names must be unique in the scene for this to reach
        // this button.
        GameObject buttonObject = GameObject.Find(objectName);
        buttonObject.GetComponentInChildren<Text>().text = GetButtonText();
    }

    public override void SetText(string text)
    {
        GameObject buttonObject = GameObject.Find(objectName);
        buttonObject.GetComponentInChildren<Text>().text = text;
        DisplayText = text;
    }

    protected virtual string GetButtonText()
    {
        return GetDisplayText(": ");
    }

    public override void SetHighlight(bool isHighlighted)
    {
        // Skips the change when Create has not run yet and button is still null.
        if (button != null)
        {
            ColorBlock cb = button.colors;
            if (isHighlighted)
            {
                // Highlighting paints the normal state in the saved highlight color, so the button
                // looks selected whatever Unity's own selection state is.
                cb.normalColor = highlightedColor;
            }
            else
            {
                cb.normalColor = normalColor;
            }

            button.colors = cb;
        }
    }

    public override void Selected()
    {
        // Needs Create to have run, because button is null before then.
        button.onClick.Invoke();
    }

}
