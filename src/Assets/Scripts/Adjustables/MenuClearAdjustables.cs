/*
 * Resets adjustables to factory defaults, and wipes more when a cabinet switch is held.
 * OnClearAdjustables clears and saves the adjustables, reapplies volume, then reads IO board 0. If
 * the service credit or start switch is down, it calls ClearEverything. ClearEverything also
 * resets audits and lifetime audits, and outside home mode it clears cash and tickets.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class MenuClearAdjustables : AdjustablesMenu {

    public MenuClearAdjustables() {}

    protected override void Awake() {
        base.Awake();

        string buttonMessage;
        string labelMessage;

        if (HardwareSettings.IsHomeMode()) {
            buttonMessage = "Reset all Game Adjustables";
            labelMessage  = "NOTE: This clears ALL Game adjustables";
        }
        else {
            buttonMessage = "Reset all Adjustables - both COIN and GAME";
            labelMessage  = "NOTE: This clears ALL adjustables - both COIN and GAME";
        }

        menu = new List<AdjustablesItem>() {
            new ItemLabel("Reset Adjustables to Factory Defaults", "Title"),
            new ItemDivider(),
            new ItemLabel(labelMessage, "ClearAdjWarningLabel"),
            new ItemDivider(),
            new ItemButton("Reset to Factory Defaults", "ClearAuditsButton", buttonMessage, "OnClearAdjustables"),
            new ItemDivider(),
            new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
        };
    }

    public override MethodInfo CreateMethod(string memberName) {
        return typeof(MenuClearAdjustables).GetMethod(memberName);
    }

    public void OnClearAdjustables() {
        
        Adjustables.Clear();
        Adjustables.Save();
        // Dividing by 100.0f maps the stored volume onto AudioListener's range, so 75 becomes
        // 0.75. The float literal avoids integer division.
        AudioListener.volume = Adjustables.volume / 100.0f;

        uint inputs = VeltaVoIO.InputState(0);

        // Each switch is one bit in the input word, so holding both switches runs ClearEverything
        // twice.
        if ( (inputs & (uint) IOBoardDevice.IO_Inputs.SW_SERVICECREDIT ) > 0 ) {
            ClearEverything();
        }

        if ( (inputs & (uint) IOBoardDevice.IO_Inputs.SW_START ) > 0 ) {
            ClearEverything();
        }

        AdjustablesManager.instance.GoBack();
    }

    public void OnBack() {
        AdjustablesManager.instance.GoBack();
    }

    private void ClearEverything() {
        ulong unused;
        ulong oldcoins;

        // unusedCoins and coinsAtBoot are kept across the audit reset, the same way as in the
        // clear audits menu.
        unused = Audits.unusedCoins;
        oldcoins = Audits.coinsAtBoot;
        Audits.Clear();
        Audits.coinsAtBoot = oldcoins;
        Audits.unusedCoins = unused;
        Audits.Save();

        Adjustables.Clear();
        Adjustables.Save();
        AudioListener.volume = Adjustables.volume / 100.0f;

        LifetimeAudits.Clear();
        LifetimeAudits.Save();

        if (!HardwareSettings.IsHomeMode()) {
            // Uses up whatever CashAvailable reports at this moment; the result of the second
            // CashAvailable call is discarded.
            VeltaVoIO.UseCash( 0, VeltaVoIO.CashAvailable(0), -1 );
            VeltaVoIO.CashAvailable(0);

            TicketManager tm = GameObject.Find("AppManager").GetComponent<TicketManager>();
            tm.ClearTickets();
        }

    }
}
