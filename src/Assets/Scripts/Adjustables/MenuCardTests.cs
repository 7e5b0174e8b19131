/*
 * Tests the card spitter. OnDispenseCard dispenses one card when the spitter is neither empty nor
 * jammed, and reports the outcome by rewriting the Dispense button's text. OnResetCard resets the
 * spitter and restores that text.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class MenuCardTests : AdjustablesMenu {

    /// <summary>
    /// Position of the Dispense button in the list: 0 is the title and 1 a divider.
    /// </summary>
    private const int CardDispenserButtonIdx = 2;

    public MenuCardTests() {}

    protected override void Awake() {
        base.Awake();

        menu = new List<AdjustablesItem>() {
            new ItemLabel("Card Tests", "Title"),
            new ItemDivider(),
            new ItemButton("Dispense 1 Card", "Dispense1Button", "Dispenses One Card From the Card Spitter", "OnDispenseCard"),
            new ItemButton("Reset Card Spitter", "ResetCardSpitterButton", "Will reset the Card Spitter. Use this to reset after a card jam", "OnResetCard"),
            new ItemDivider(),
            new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
        };
    }

    public override MethodInfo CreateMethod(string memberName) {
        return typeof(MenuCardTests).GetMethod(memberName);
    }

    public void OnDispenseCard() {
        CardSpitterManager csm = GameObject.Find("AppManager").GetComponent<CardSpitterManager>();

        // Empty is checked before jammed, so a spitter that is both shows the empty message and
        // dispenses no card.
        if (csm.IsEmpty()) {
            menu[CardDispenserButtonIdx].SetText("Card Dispenser Empty");
        }
        else if (csm.IsJammed()) {
            menu[CardDispenserButtonIdx].SetText("Card Dispenser Jammed");
        }
        else {
            csm.Dispense();
            menu[CardDispenserButtonIdx].SetText("Dispense 1 Card");
        }
    }

    public void OnResetCard() {
        CardSpitterManager csm = GameObject.Find("AppManager").GetComponent<CardSpitterManager>();
        // Resetting puts the button text back, clearing any empty or jammed message.
        csm.Reset();

        menu[CardDispenserButtonIdx].SetText("Dispense 1 Card");
    }

    public void OnBack() {
        AdjustablesManager.instance.GoBack();
    }
}
