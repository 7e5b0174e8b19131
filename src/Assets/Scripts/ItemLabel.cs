/*
 * Shows read-only text from the label prefab, joining caption and linked value with " -- ". When
 * the value changes, it rewrites that text by finding the object by its name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemLabel : AdjustablesItem
{
    public ItemLabel(string text, string objName, string help = "", string callbackName = "", AdjustablesItem.Type subType = AdjustablesItem.Type.NONE,
                      string itemLinkName = "") :
        base (text, objName, help, callbackName, subType, itemLinkName)
    {
        isSelectable = false;
        isEditable = false;
    }

    public override GameObject Create(AdjustablesMenu owner)
    {
        Text text = GameObject.Instantiate(AdjustablesManager.instance.labelPrefab);
        text.name = objectName;
        text.text = GetDisplayText(" -- ");
        return text.gameObject;
    }

    public override void SetText(string text)
    {
        // Needs Create to have run and the name to be unique. This is why menus give each label
        // its own name, such as "Title" or "QuestionsLabel".
        GameObject labelObject = GameObject.Find(objectName);
        Text label = labelObject.GetComponent<Text>();
        label.text = text;
    }

    protected override void UpdateTextByValue()
    {
        SetText(GetDisplayText(" -- "));
    }

}
