using UnityEngine;
using System.Collections.Generic;

/**
 * Mamanges a group of selectable items.
 * This class handles the logic required to select between selectable items.
 * 
 * - Upon initialization a controller is assigned.
 * - Call AddSelectableItem to add items to the group.
 * - Call UpdateSelection to move the selection based on the current controller
 * input and deflection of the controller.  Deflection is very important as 
 * when sorting poorly organized (non grid) items, the deflection is used to find
 * the next selectable item that is in the direction intended by the user.
 */
public class MenuSelectableItemGroup {
    private List<MenuSelectableItem> selectableItems;
    private VirtualIOController controller;
    private float trackballMovement;
    private float trackballAngle;
    private float highlightChangeThreshold;
    private Vector2 grid;
    private Vector2 currentSelectionInGrid;

    /**
     * Assigns a controller to the menu selectable item group.
     * @param controller the controller.
     */
    public MenuSelectableItemGroup(VirtualIOController controller) {
        this.selectableItems = new List<MenuSelectableItem>();
        this.controller = controller;
        this.highlightChangeThreshold = 3.0f;
        this.currentSelectionInGrid = new Vector2 (0f, 0f);
    }

    /**
     * Add an item for handling by the selectable item group.
     * @param itemToAdd the item to add.
     */
    public void AddItem(MenuSelectableItem itemToAdd, int itemIndex) {
        itemToAdd.Index = itemIndex;
        this.selectableItems.Add(itemToAdd);
    }

    /**
     * Set the sensitivity of the controller to have to move to reach a reselect.
     * @param threshold a float describing how much deflection is required before 
     * reselection.  This value defaults to 3.
     */
    public void SetTrackballThreshold(float threshold) {
        this.highlightChangeThreshold = threshold;
    }

    /**
     * This method given the current controller state, selectable items, and direction bias will
     * determine the correct highlighted item and set the index for it to currentSelection.
     * @param dir The direction of bias (vertical, horizontal, free) with which is applied to reading input from the controller.
     * @param currentSelection The index of the highlighted item, this will be changed if by virtue of input its is correct to change it.
     * @return A bool indicating wether or not a new selectable was selected by input.
     */
    public bool UpdateSelection(MenuScreen.SelectableDirection dir, ref int currentSelection) {
        bool selectionHasChangedByInput = false;

        // Without a controller, no input is read and the selection never changes.
        if (controller == null) {
            return selectionHasChangedByInput;
        }

        // Select is checked before any movement. Clear drops the press so it is not handled again
        // next frame. Returns false because selecting does not move the highlight.
        // currentSelection must be a valid list index here.
        if (controller.IsActionSet(VirtualIOController.GameActions.SELECT_BUTTON)) {
            selectableItems [currentSelection].Selected ();
            controller.Clear ();
            return selectionHasChangedByInput;
        }

        // HORIZONTAL shares the vertical path, which maps x input onto the same axis.
        if (dir == MenuScreen.SelectableDirection.VERTICAL || dir == MenuScreen.SelectableDirection.HORIZONTAL) {
            selectionHasChangedByInput = UpdateVerticalLayout (dir, ref currentSelection);
        } else if (dir == MenuScreen.SelectableDirection.FREE) {
            selectionHasChangedByInput = UpdateFreeLayout (ref currentSelection);
        } else if (dir == MenuScreen.SelectableDirection.GRID) {
            selectionHasChangedByInput = UpdateGridLayout (ref currentSelection);
        }

        return selectionHasChangedByInput;
    }

    /**
     * Get the number of selectable items in this group.
     * @return the size of the elements collection.
     */
    public int GetCount() {
        return this.selectableItems == null ? 0 : this.selectableItems.Count;
    }

    /**
     * Clear the elements and reset the controller to a base state.
     */
    public void Clear() {
        this.selectableItems.Clear();
        this.trackballMovement = 0.0f;
        this.trackballAngle = 0.0f;
    }

    public MenuSelectableItem GetSelectableItem(int index) {
        MenuSelectableItem item = null;

        // A negative or out-of-range index gives null instead of throwing.
        if (this.selectableItems != null && index >= 0 && index < this.selectableItems.Count) {
            item = this.selectableItems [index];
        }

        return item;
    }

    /**
     * Sets the grid of the overall menu system; this is used when configuring
     * menus whose layout is not by column or by row, rather its a grid; when players
     * move in any direction it reconfigures the layout to fit the lay-out allowing
     * selections to act just as they do on row-column layouts
     */
    public void SetGrid(Vector2 gridToSet) {
        // grid.x is the number of columns and grid.y the number of rows in each column. Items must
        // be added column by column to match the index formula in UpdateGridLayout.
        grid = gridToSet;
    }

    /// <summary>
    /// Movement builds up while the input keeps within 45 degrees of the last angle, and a sharper
    /// turn restarts the count from this frame's magnitude. At the threshold, a 2D ray is cast from
    /// the current item along the input. The first hit that sits exactly at an enabled item other
    /// than the current one is selected. Items need colliders for the ray to find them.
    /// </summary>
    private bool UpdateFreeLayout(ref int currentSelection) {
        bool selectionHasChangedByInput = false;
        float inputMagnitude = controller.InputDeltaVector.magnitude;     
        float inputAngle = controller.InputVectorAngle;

        if (inputMagnitude == 0) {
            this.trackballMovement = 0;
        } else {
            // DeltaAngle is the signed shortest difference, so 350 to 10 gives 20 and wrapping
            // past 0 still counts as the same direction.
            float delta = Mathf.DeltaAngle(this.trackballAngle, inputAngle);

            if (Mathf.Abs(delta) < 45) {
                this.trackballMovement += inputMagnitude;
            } else {
                this.trackballMovement = inputMagnitude;
            }

            this.trackballAngle = inputAngle;
        }

        if (Mathf.Abs(this.trackballMovement) >= this.highlightChangeThreshold) {
            RaycastHit2D[] hitResults =  Physics2D.RaycastAll(this.selectableItems[currentSelection].transform.position, this.controller.InputDeltaVector);
                        
            // Item Index values are compared with the list position currentSelection. The two
            // agree only when items are added with itemIndex equal to their order.
            int oldSelection = this.selectableItems[currentSelection].Index;
            int affirmedItemToSelect = oldSelection;

            foreach(RaycastHit2D hitResult in hitResults) {
                foreach(MenuSelectableItem item in this.selectableItems) {
                    if (item.IsEnabled () && item.transform.position == hitResult.transform.position  && affirmedItemToSelect != item.Index) {
                        affirmedItemToSelect = item.Index;
                        break;
                    }
                }

                if (affirmedItemToSelect != currentSelection) {
                    currentSelection = affirmedItemToSelect;
                    selectionHasChangedByInput = true;
                    break;
                }
            }

            // The build-up resets whether or not an item was hit, so the next move needs the full
            // threshold again.
            this.trackballMovement = 0;
            this.trackballAngle = 0;
            return selectionHasChangedByInput;
        }

        return selectionHasChangedByInput;
    }

    /// <summary>
    /// Only the total magnitude counts toward the threshold. The angle then picks one of eight
    /// moves. Diagonal bands are tested first, so the straight bands apply only outside them. Input
    /// at positive angles lowers x, negative angles raise x, and up raises y. Each axis clamps to 0
    /// through grid-1. This returns true whenever the threshold is reached, even at an edge where
    /// the cell stays the same.
    /// </summary>
    private bool UpdateGridLayout(ref int currentSelection) {
        bool selectionHasChangedByInput = false;
        Vector2 inputDelta = new Vector2(controller.InputDeltaVector.x, controller.InputDeltaVector.y);
        float inputMagnitude = inputDelta.magnitude;

        if (inputMagnitude == 0) {
            this.trackballMovement = 0;
        } else {
            this.trackballMovement += inputMagnitude;
        }

        if (Mathf.Abs(this.trackballMovement) >= this.highlightChangeThreshold) {
            float inputAngle = controller.InputVectorAngle;

            // up right
            if (inputAngle > 23 && inputAngle < 68) {
                if (currentSelectionInGrid.x > 0){
                    currentSelectionInGrid.x -= 1;
                }

                if (currentSelectionInGrid.y < grid.y - 1) {
                    currentSelectionInGrid.y += 1;
                }
            // down right
            } else if (inputAngle > 115 && inputAngle < 160) {
                if (currentSelectionInGrid.x > 0) {
                    currentSelectionInGrid.x -= 1;
                }

                if (currentSelectionInGrid.y > 0) {
                    currentSelectionInGrid.y -= 1;
                }
            // up left
            } else if (inputAngle < -23 && inputAngle > -68) {
                if (currentSelectionInGrid.x < grid.x - 1){
                    currentSelectionInGrid.x += 1;
                }

                if (currentSelectionInGrid.y < grid.y - 1) {
                    currentSelectionInGrid.y += 1;
                }
            // down left
            } else if (inputAngle < -115 && inputAngle > -160) {
                if (currentSelectionInGrid.x < grid.x - 1){
                    currentSelectionInGrid.x += 1;
                }

                if (currentSelectionInGrid.y > 0) {
                    currentSelectionInGrid.y -= 1;
                }
            // right
            } else if (inputAngle >= 45 && inputAngle < 135) {
                if (currentSelectionInGrid.x > 0) {
                    currentSelectionInGrid.x -= 1;
                }
            // left
            } else if (inputAngle <= -45 && inputAngle > -135) {
                if (currentSelectionInGrid.x < grid.x - 1) {
                    currentSelectionInGrid.x += 1;
                }
            // up
            } else if (inputAngle < 45 && inputAngle >= -45) {
                if (currentSelectionInGrid.y < grid.y - 1) {
                    currentSelectionInGrid.y += 1;
                }
            // down
            } else if (inputAngle < -135 || inputAngle > 135) {
                if (currentSelectionInGrid.y  > 0 ){
                    currentSelectionInGrid.y -= 1;
                }
            }

            // Column-major index. With grid (3,2) and cell (2,1), the index is 2*2+1 = 5.
            currentSelection = (int)((currentSelectionInGrid.x * grid.y) + currentSelectionInGrid.y);
            this.trackballMovement = 0.0f;
            selectionHasChangedByInput = true;
        }

        return selectionHasChangedByInput;
    }

    /**
     * Handle logic for switching highlights on a 'VERTICAL' ordered set of MenuScreenElements.
     * @param dir the direction to bias.
     * @param currentSelection the index of the currently selected element in the list of screen elements.
     * @return a bool indicating wether or not a new highlight was applied that wasn't just index - 1.
     */
    private bool UpdateVerticalLayout(MenuScreen.SelectableDirection dir, ref int currentSelection) {
        bool selectionHasChangedByInput = false;

        float magnitude = this.controller.InputDeltaVector.magnitude;

        // A frame with no input clears the build-up, so movement must reach the threshold without
        // pauses.
        if (magnitude == 0) {
            this.trackballMovement = 0;
        } else {
            float inputDeltaY = 0.0f;

            if (dir == MenuScreen.SelectableDirection.HORIZONTAL) {
                // x is negated, so right input counts like down and moves to the next item.
                inputDeltaY = -controller.InputDeltaVector.x;
            } else if (dir == MenuScreen.SelectableDirection.VERTICAL) {
                inputDeltaY = controller.InputDeltaVector.y;
            }

            // A reversal, or no movement along the biased axis, zeroes the build-up rather than
            // subtracting. That frame's delta is dropped.
            if (this.trackballMovement > 0 && inputDeltaY <= 0 || this.trackballMovement < 0 && inputDeltaY >= 0) {
                this.trackballMovement = 0;
            } else {
                this.trackballMovement += inputDeltaY;
            }
        }

        if (Mathf.Abs(this.trackballMovement) >= this.highlightChangeThreshold) {
            // Negative build-up (down, or right when horizontal) moves to the next index and
            // positive to the previous one, clamped at both ends. Reaching the threshold still
            // returns true at an end.
            if (this.trackballMovement < 0) {
                if (currentSelection < this.selectableItems.Count - 1) {
                    currentSelection++;
                }
            } else {
                if (currentSelection > 0) {
                    currentSelection--;
                }
            }

            this.trackballMovement = 0;
            selectionHasChangedByInput = true;
            return selectionHasChangedByInput;
        }

        return selectionHasChangedByInput;
    }
}
