/*
 * Builds the menu for wiping current audits and carries out the wipe. Awake picks one of two item
 * lists by HardwareSettings.IsHomeMode, and CreateMethod resolves each button's handler name by
 * reflection. OnClearAudits resets the audits while keeping two coin counters, then returns to the
 * previous menu.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class MenuClearAudits : AdjustablesMenu {

    public MenuClearAudits() {}

    protected override void Awake() {
        base.Awake();

        if (HardwareSettings.IsHomeMode()) {
            menu = new List<AdjustablesItem>() {
                new ItemLabel("Clear Current Audits", "Title"),
                new ItemDivider(),
                new ItemButton("Clear Current Audits", "ClearAuditsButton", "Reset all Audits", "OnClearAudits"),
                new ItemDivider(),
                new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
            };
        }
        else {
            menu = new List<AdjustablesItem>() {
                new ItemLabel("Clear Current Audits", "Title"),
                new ItemDivider(),
                new ItemLabel("NOTE: This clears ALL audits - both COIN and GAME", "ClearAuditsWarningLabel"),
                new ItemDivider(),
                new ItemButton("Clear Current Audits", "ClearAuditsButton", "Reset all Audits - both COIN and GAME", "OnClearAudits"),
                new ItemDivider(),
                new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
            };
        }
    }

    /// <summary>
    /// Type.GetMethod(string) finds only public methods and returns null for an unknown name. Each
    /// handler string in the lists must therefore match a public, non-overloaded method of this
    /// class.
    /// </summary>
    public override MethodInfo CreateMethod(string memberName) {
        return typeof(MenuClearAudits).GetMethod(memberName);
    }

    public void OnClearAudits() {
        // unusedCoins and coinsAtBoot are copied out before Clear and written back before Save, so
        // the saved audits keep both values.
        ulong unused = Audits.unusedCoins;
        ulong bootCoins = Audits.coinsAtBoot;
        Audits.Clear();
        Audits.coinsAtBoot = bootCoins;
        Audits.unusedCoins = unused;
        Audits.Save();

        AdjustablesManager.instance.GoBack();
    }

    public void OnBack() {
        AdjustablesManager.instance.GoBack();
    }
}
