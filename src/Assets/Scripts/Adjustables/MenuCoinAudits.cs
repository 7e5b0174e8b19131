/*
 * Shows lifetime and current coin audits plus the live coin balance, and links to the clear audits
 * and clear credits menus. The audit rows are labels bound by name to LifetimeAudits and Audits
 * fields. The balance row starts empty, is found by name in CreateMenu, and is rewritten every
 * Update from IO board 0. The two clear buttons only open other menus and change nothing here.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class MenuCoinAudits : AdjustablesMenu {

    /// <summary>
    /// Set in CreateMenu from the object named CurrentCoinsLabel, which is the empty ItemLabel in
    /// the list. It stays null if no such object exists, and Update writes to it each frame.
    /// </summary>
    private Text currentCoinsText;

    public MenuCoinAudits() {}

    protected override void Awake() {
        base.Awake();

        // Plays Lifetime uses the LONG subtype while the money rows use CURRENCY, and the Current
        // section has no plays row.
        menu = new List<AdjustablesItem>() {
            new ItemLabel("Coin Audits", "Title"),
                      new ItemDivider(),

                      new ItemLabel("Coin 1 Lifetime", "Coin1LifetimeLabel", 
                          subType : AdjustablesItem.Type.CURRENCY,
                            itemLinkName : "LifetimeAudits.coin1"),
                      new ItemLabel("Coin 2 Lifetime", "Coin2LifetimeLabel", 
                          subType : AdjustablesItem.Type.CURRENCY,
                            itemLinkName : "LifetimeAudits.coin2"),
                      new ItemLabel("Dollar Bill Lifetime", "DollarBillLifetimeLabel", 
                          subType : AdjustablesItem.Type.CURRENCY,
                            itemLinkName : "LifetimeAudits.dba"),
                      new ItemLabel("Plays Lifetime", "PlaysLifetimeLabel", 
                          subType : AdjustablesItem.Type.LONG,
                            itemLinkName : "LifetimeAudits.plays"),
                      new ItemDivider(),

                      new ItemLabel("Coin 1 Current", "Coin1CurrentLabel", 
                          subType : AdjustablesItem.Type.CURRENCY,
                            itemLinkName : "Audits.coin1"),
                      new ItemLabel("Coin 2 Current", "Coin2CurrentLabel", 
                          subType : AdjustablesItem.Type.CURRENCY,
                            itemLinkName : "Audits.coin2"),
                      new ItemLabel("Dollar Bill Current", "DollarBillCurrentLabel", 
                          subType : AdjustablesItem.Type.CURRENCY,
                            itemLinkName : "Audits.dba"),
                      new ItemDivider(),

                      new ItemButton("Clear Current Audits", "ClearAuditsButton", "Reset all Audits - both COIN and GAME", "OnClearAudits"),
                      new ItemLabel("NOTE: This clears ALL audits - both COIN and GAME", "ClearAuditsWarningLabel"),
                      new ItemDivider(),

                      new ItemLabel(string.Empty, "CurrentCoinsLabel"),
                      new ItemButton("Clear Current Credits / Coins", "ClearCreditsButton", "Clears All Credits and Coins off of the Game", "OnClearCredits"),
                      new ItemDivider(),

                      new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
        };
    }

    protected override void Update() {
        base.Update();

        // CashAvailable is divided by 100 as a decimal, so 250 becomes 2.50 instead of the integer
        // 2. The fixed en-US culture makes C2 show it as $2.50 whatever the machine's locale.
        decimal coinsAvailableDecimal = (decimal) VeltaVoIO.CashAvailable(0) / 100;
        string  coinsAvailable = coinsAvailableDecimal.ToString("C2", new System.Globalization.CultureInfo("en-US"));
        currentCoinsText.text = string.Format("Coins Available: {0}", coinsAvailable);
    }

    public override void CreateMenu() {
        base.CreateMenu();

        //Get Goodies for Text fields
        GameObject tempObject = GameObject.Find("CurrentCoinsLabel");
        // The name searched for must match the ItemLabel's second argument in Awake.
        if (tempObject != null) {
            currentCoinsText        = tempObject.GetComponent<Text>();
        }
    }

    public override MethodInfo CreateMethod(string memberName) {
        return typeof(MenuCoinAudits).GetMethod(memberName);
    }

    /// <summary>
    /// Clears nothing itself: it opens the CLEAR_AUDITS menu, and OnClearCredits does the same for
    /// CLEAR_CREDITS.
    /// </summary>
    public void OnClearAudits() {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.CLEAR_AUDITS);
    }

    public void OnClearCredits() {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.CLEAR_CREDITS);
    }

    public void OnBack() {
        AdjustablesManager.instance.GoBack();
    }
}
