/*
 * Adds a separator row from the divider prefab that can be neither selected nor edited, and every
 * instance carries the object name "Divider".
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDivider : AdjustablesItem
{
    public ItemDivider() :
        base (string.Empty, "Divider")
    {
        isSelectable = false;
        isEditable = false;
    }

    public override GameObject Create(AdjustablesMenu owner)
    {
        Text text = GameObject.Instantiate(AdjustablesManager.instance.dividerPrefab);
        text.name = objectName;
        return text.gameObject;
    }

    /// <summary>
    /// Dividers show no text, so any new text is ignored.
    /// </summary>
    public override void SetText(string text)
    {
    }

}
