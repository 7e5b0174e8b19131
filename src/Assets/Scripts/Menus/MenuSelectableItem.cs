/*
 * Base for a menu entry that a group highlights, selects and skips while disabled; the group's
 * AddItem stores each entry's position in Index.
 */
using UnityEngine;

public abstract class MenuSelectableItem : MonoBehaviour {
    private int itemIdx;
    protected bool isEnabled;

    /// <summary>
    /// Until Start runs, isEnabled keeps its default false, and any earlier SetEnabled value is
    /// overwritten here.
    /// </summary>
    protected virtual void Start () {
        this.isEnabled = true;
    }

    public void SlideOff () {
    }

    public void SlideOn () {
    }

    public abstract void HighlightOn();

    public abstract void HighlightOff ();

    public abstract void Selected ();

    public virtual void SetEnabled(bool isSelectable) {
        this.isEnabled = isSelectable;
    }

    public int GetIndex () {
        return this.itemIdx;
    }

    public bool IsEnabled () {
        return this.isEnabled;
    }

    public int Index {
        get {
            return this.itemIdx;
        }

        set {
            this.itemIdx = value;
        }
    }
}
