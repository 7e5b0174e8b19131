/*
 * Clears the current credit and coin balance on IO board 0 and returns to the previous menu. Back
 * returns without clearing.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class MenuClearCredits : AdjustablesMenu {

    public MenuClearCredits() {}

    protected override void Awake() {
        base.Awake();

        menu = new List<AdjustablesItem>() {
            new ItemLabel("Clear Current Credits / Coins", "Title"),
            new ItemDivider(),
            new ItemLabel("NOTE: This resets current credit and coin values to zero", "ClearCreditsWarningLabel"),
            new ItemDivider(),
            new ItemButton("Clear Current Credits / Coins", "ClearCreditsButton", "Reset Credits and Coins", "OnClearCredits"),
            new ItemDivider(),
            new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
        };
    }

    public override MethodInfo CreateMethod(string memberName) {
        return typeof(MenuClearCredits).GetMethod(memberName);
    }

    public void OnClearCredits() {
        // Uses the whole amount reported by CashAvailable in one UseCash call. The result of the
        // following CashAvailable call is not kept.
        VeltaVoIO.UseCash( 0, VeltaVoIO.CashAvailable(0), -1 );
        VeltaVoIO.CashAvailable(0);

        // GoBack runs straight after clearing, so the menu closes once the clear is done.
        AdjustablesManager.instance.GoBack();
    }

    public void OnBack() {
        AdjustablesManager.instance.GoBack();
    }
}
