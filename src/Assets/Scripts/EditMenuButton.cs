/// <summary>
/// A menu button for the edit menu that passes every constructor argument unchanged to ItemButton
/// and uses only its display text as the button label.
/// </summary>
public class EditMenuButton : ItemButton
{
    // constructor
    public EditMenuButton(string text, string objName, string help="", string callbackName="",
            AdjustablesItem.Type subType = AdjustablesItem.Type.NONE,
            string itemLinkName = "", ulong skip = 0, ulong min = 0, ulong max = 0, 
            ulong def = 0) : base(text, objName, help, callbackName, subType, itemLinkName, skip, min, max, def)
    {
    }

    protected override string GetButtonText()
    {
        return displayText;
    }
}
