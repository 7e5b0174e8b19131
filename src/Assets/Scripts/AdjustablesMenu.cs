using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Base class for each adjustables screen. Subclasses fill `menu` and resolve callback names by
/// reflection in CreateMethod. This class lays out the items, moves the selection with trackball
/// input, and edits values.
/// </summary>
public abstract class AdjustablesMenu : MonoBehaviour
{
    /// <summary>
    /// Trackball movement in one direction must add up to this before the selection moves or a
    /// value steps once. For example, deltas of 2, 2 and 1 reach 5 ≥ 4.8 on the third frame.
    /// </summary>
    protected const float SelectionChangeThreshold = 4.8f;
    private const string mainPanelName = "MainPanel";        // Top level panel which contains other panels
    protected const int startY = 400;                       // Y Pixel position for starting menus at top of screen
    protected const int spacer = 2;                         // Number of pixels between menu items
    protected const AdjustablesItem.Type CURRENCY  = AdjustablesItem.Type.CURRENCY;
    protected const AdjustablesItem.Type LONG      = AdjustablesItem.Type.LONG;
    protected const AdjustablesItem.Type INT       = AdjustablesItem.Type.INT;
    protected const AdjustablesItem.Type BOOL      = AdjustablesItem.Type.BOOL;
    protected const AdjustablesItem.Type STRING    = AdjustablesItem.Type.STRING;
    protected const AdjustablesItem.Type NONE      = AdjustablesItem.Type.NONE;

    protected Text helpText;                // Help text at bottom left of screen
    protected Text messageLeft;             // Message text that tells users what to do on the left side
    protected Image leftEditArrow;
    protected Image rightEditArrow;

    // menu is the array of items on the menu
    protected List<AdjustablesItem> menu;

    private int currentSelection = 0;
    private int previousSelection = 0;

    private Vector2 trackballMove = Vector2.zero;


    private bool isPaused;

    private AudioSource audioSource;

    protected VirtualIOController controller;

    protected virtual void Awake()
    {
        // Find the help text element in the scene
        GameObject helpTextGameObject = GameObject.Find("HelpText");
        helpText = (Text)helpTextGameObject.GetComponent("Text");

        // get the message text component
        GameObject messageTextGameObject = GameObject.Find("MessageLeftSide");
        messageLeft = messageTextGameObject.GetComponent<Text>();

        // get the left edit arrow component
        GameObject leftArrowGameObject = GameObject.Find("LeftEditArrow");
        leftEditArrow = (Image)leftArrowGameObject.GetComponent("Image");
        leftEditArrow.enabled = false;

        // get the right edit arrow component
        GameObject rightArrowGameObject = GameObject.Find("RightEditArrow");
        rightEditArrow = (Image)rightArrowGameObject.GetComponent("Image");
        rightEditArrow.enabled = false;

        GameObject inputObject = GameObject.Find("InputManager");
        InputManager inputManager = (InputManager)inputObject.GetComponent("InputManager");
        controller = inputManager.GetController();

        isPaused = false;
    }

    protected virtual void Update()
    {

        if ((controller == null) || isPaused)
        {
            return;
        }

        // SELECT acts only on non-editable items; editable ones change with left and right. Clear
        // drops the rest of this frame's input so the press is not handled again.
        if (controller.IsActionSet(VirtualIOController.GameActions.SELECT_BUTTON))
        {
            if (!menu[currentSelection].IsEditable())
                menu[currentSelection].Selected();
            controller.Clear();
            return;
        }

        // track balls are changed on their direction, so
        // we need to accumulate them for a threshold and
        // then we can apply the input.
        Vector3 moveVector = controller.InputDeltaVector;

        // vertical: convert downward trackball movement to incrementing the index
        if (moveVector.y == 0.0f)
        {
            // A frame with no vertical movement drops the total, so only movement in consecutive
            // frames adds up.
            trackballMove.y = 0.0f;
        }
        else if ((moveVector.y < 0.0f && trackballMove.y > 0.0f) || (moveVector.y > 0.0f && trackballMove.y < 0.0f))
        {
            // A reversal restarts from the new delta instead of subtracting from the old total.
            trackballMove.y = moveVector.y;
        }
        else
        {
            trackballMove.y = trackballMove.y + moveVector.y;
        }

        // horizontal: convert left trackball to decrementing index
        if (moveVector.x == 0.0f)
        {
            trackballMove.x = 0.0f;
        }
        else if ((moveVector.x < 0.0f && trackballMove.x > 0.0f) || (moveVector.x > 0.0f && trackballMove.x < 0.0f))
        {
            trackballMove.x = moveVector.x;
        }
        else
        {
            trackballMove.x = trackballMove.x + moveVector.x;
        }

        // Negative y (downward) selects the next item. Both axes are reset after a move so
        // leftover horizontal movement does not edit the newly selected item.
        if (Mathf.Abs(trackballMove.y) >= SelectionChangeThreshold)
        {
            if (trackballMove.y < 0.0f)
            {
                currentSelection = GetNextSelectableItem(currentSelection);
            }
            else
            {
                currentSelection = GetPreviousSelectableItem(currentSelection);
            }
            trackballMove.x = 0.0f;
            trackballMove.y = 0.0f;
        }

        // edit the values (or execute the callback) if we are on an editable item
        if (menu[currentSelection].IsEditable() && Mathf.Abs(trackballMove.x) >= SelectionChangeThreshold)
        {
            if (trackballMove.x > 0.0f)
            {
                menu[currentSelection].IncreaseValue();
            }
            else
            {
                menu[currentSelection].DecreaseValue();
            }

            // if an item has a callback, we need to update it after each value change
            if (menu[currentSelection].Callback != String.Empty)
            {
                menu[currentSelection].Selected();
            }

            trackballMove.x = 0.0f;
            trackballMove.y = 0.0f;
        }

        // currentIndex has changed
        if (currentSelection != previousSelection)
        {
           UpdateHighlights();
           SelectionChanged(currentSelection);
           previousSelection = currentSelection;
        }
    }

    /// <summary>
    /// The method is resolved once here and invoked on this menu with no arguments on every click.
    /// It must be a parameterless instance method.
    /// </summary>
    public void AddButtonListener(Button button, string callback)
    {
        MethodInfo method = CreateMethod(callback);
        button.onClick.AddListener(
             delegate {
                method.Invoke(this, null);
            });
    }

     public virtual void CreateEditMenu(string header, AdjustablesItem.Type subType, 
             string value, ulong skip, ulong min, ulong max, ulong def)
     {
     }

    /// <summary>
    /// Only the item GameObjects are destroyed. The `menu` list is kept so CreateMenu can build the
    /// same items again.
    /// </summary>
    public void DestroyMenu()
    {
        if (menu.Count > 0)
        {
            foreach (AdjustablesItem item in menu)
            {
                GameObject.Destroy(item.GameObj);
            }
        }
    }
    /// <summary>
    /// Items are stacked downward from startY. Each centre sits half the previous height, plus half
    /// its own height, plus spacer below the previous centre. For example, heights 40 and 30 give
    /// 20 + 15 + 2 = 37 pixels. Each half is truncated, so a height of 41 counts as 20.
    /// </summary>
    public virtual void CreateMenu()
    {
        // find the parent panel
        GameObject parentPanel = GameObject.Find(mainPanelName);
        GameObject previousGameObj = null;
        GameObject newGameObject = null;

        audioSource = parentPanel.GetComponent<AudioSource>();

        // ypos first pass is the topmost starting y pixel position, relative to parent panel
        int yPos = startY;

        // for each menu item, create a game object and position it
        foreach (AdjustablesItem item in menu)
        {
            newGameObject = item.Create(this);

            // change ypos, depending on what is needed and if there is a previous item
            int ysub = 0;
            if (previousGameObj != null)
            {
                RectTransform prevRect = (RectTransform)previousGameObj.transform;
                RectTransform thisRect = (RectTransform)newGameObject.transform;
                ysub = ((int) prevRect.rect.height / 2) + ((int)thisRect.rect.height / 2) + spacer;
            }
            yPos = yPos - ysub;

            SetPosition(newGameObject, parentPanel, yPos);
            item.GameObj = newGameObject;
            previousGameObj = newGameObject;
        }

        foreach (AdjustablesItem item in menu)
        {
            item.SetHighlight(false);
        }

        messageLeft.gameObject.SetActive(false);

        // find the first selectable item on the menu
        currentSelection = GetNextSelectableItem(-1);
        previousSelection = -1;
    }

    public void SetBackButtonCurrent()
    {
        // Starting from 0 wraps to the last index and searches backward, so this finds the last
        // visible selectable item. The selection only moves there if that item reads Back or Exit.
        int next = GetPreviousSelectableItem(0);

        if ((menu[next].DisplayText == "Back") || (menu[next].DisplayText == "Exit"))
        {
            currentSelection = next;
            previousSelection = -1;
        }
    }

    public void Pause()
    {
        isPaused = true;
    }

    public void UnPause()
    {
        isPaused = false;
    }

    protected int GetCurrentSelection()
    {
        return currentSelection;
    }

    protected int GetPreviousSelection()
    {
        return previousSelection;
    }

    protected AudioSource GetAudioSource()
    {
        return audioSource;
    }

    protected void UpdateHighlights()
    {
        if (menu != null)
        {
            for (int i = 0; i < menu.Count; i++)
            {
                if (menu[i].IsSelectable())
                {
                    if (i == currentSelection)
                    {
                        menu[i].SetHighlight(true);
                    }
                    else
                    {
                        menu[i].SetHighlight(false);
                    }
                }
            }
        }
    }

    virtual protected void SelectionChanged(int currSelection)
    {
        const int pixelGap = 3;

        helpText.text = menu[currSelection].HelpText;

        if (menu[currentSelection].IsEditable())
        {
            RectTransform leftRect = (RectTransform)leftEditArrow.transform;
            RectTransform selectedRect = (RectTransform)menu[currentSelection].GameObj.transform;

            // Both arrows are placed using the left arrow's width, so the two arrows are expected
            // to be the same size. The gap is 3 pixels on the left and 2 on the right.
            float leftArrowXPos = selectedRect.position.x
                    - (selectedRect.rect.width / 2.0f)
                    - (leftRect.rect.width / 2.0f) - pixelGap;
            leftEditArrow.transform.position = new Vector3(leftArrowXPos, selectedRect.position.y, 0);
            leftEditArrow.enabled = true;

            float rightArrowXPos = selectedRect.position.x
                    + (selectedRect.rect.width / 2.0f)
                    + (leftRect.rect.width / 2.0f) + (pixelGap - 1);
            rightEditArrow.transform.position = new Vector3(rightArrowXPos, selectedRect.position.y, 0);
            rightEditArrow.enabled = true;
        }
        else
        {
            leftEditArrow.enabled = false;
            rightEditArrow.enabled = false;
        }
    }

    // gets the index of the next selectable item in the array
    private int GetNextSelectableItem(int currentSelItem)
    {
        int next = currentSelItem + 1;
        if (next >= menu.Count)
        {
            next = 0;
        }

        for (int i = 0; i < menu.Count; i++)
        {
            if (menu[next].IsSelectable() && menu[next].GameObj.activeSelf)
            {
                break;
            }
            next = next + 1;
            if (next >= menu.Count)
            {
                next = 0;
            }
        }

        return next;
    }

    // gets the index of the previous selectable item in the array
    private int GetPreviousSelectableItem(int currentSelItem)
    {
        int prev = currentSelItem - 1;
        if (prev < 0)
        {
            prev = menu.Count - 1;
        }

        for (int i = 0; i < menu.Count; i++)
        {
            if (menu[prev].IsSelectable() && menu[prev].GameObj.activeSelf)
            {
                break;
            }
            prev = prev - 1;
            if (prev < 0)
            {
                prev = menu.Count - 1;
            }
        }

        return prev;
    }

    private void SetPosition(GameObject gameObj, GameObject parentObj, int yPos)
    {
        // Parenting with worldPositionStays false keeps the prefab's local settings. The world
        // position is then set to yPos above or below the parent's position.
        gameObj.transform.SetParent(parentObj.transform, false);

        Vector3 position = new Vector3(parentObj.transform.position.x, parentObj.transform.position.y + yPos, parentObj.transform.position.z);
        gameObj.transform.position = position;
    }

    public abstract MethodInfo CreateMethod(string memberName);
}
