/*
 * Builds the coin and pricing settings menu and sends each currency button to an edit screen. In
 * home mode the list is only a Back button. Otherwise it shows coin slot values, game prices, two
 * on/off switches and a link to the factory reset menu. Each handler passes a linked field name
 * and its limits to AdjustablesManager.LoadEditMenu. Leaving the menu calls
 * HardwareSettings.DefineGameHardware before returning.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class MenuCoinAdjust : AdjustablesMenu {

    public MenuCoinAdjust() {}

    protected override void Awake() {
        base.Awake();

        if (HardwareSettings.IsHomeMode()) {
            menu = new List<AdjustablesItem>() {
                new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
            };
        }
        else {
            // Each currency button names the same linked field that its handler later passes to
            // LoadEditMenu, so keep the two in step when renaming a setting. The two BOOL items
            // name no handler.
            menu = new List<AdjustablesItem>() {
                new ItemLabel("Coin Adjustments", "Title"),
                new ItemDivider(),

                new ItemLabel("Money Slot Values", "MoneyLabel"),
                new ItemButton("Coin 1", "Coin1Button", "Adjust value for 1st coin slot", "OnCoin1Adjust", AdjustablesItem.Type.CURRENCY, "Adjustables.coin1"),
                new ItemButton("Coin 2", "Coin2Button", "Adjust value for 2nd coin slot", "OnCoin2Adjust", AdjustablesItem.Type.CURRENCY, "Adjustables.coin2"),
                new ItemButton("Coin 3/Dollar Bill", "Coin3Button", "Adjust value for Dollar Bill dispenser", "OnCoin3Adjust", AdjustablesItem.Type.CURRENCY, "Adjustables.dba"),
                new ItemDivider(),

                new ItemLabel("Game Prices", "PricesLabel"),
                new ItemButton("Price Per Play", "PricePerPlayButton", "Adjust the cost to play one game", "OnPricePerPlayAdjust", AdjustablesItem.Type.CURRENCY, "Adjustables.pricePerPlay"),
                new ItemButton("4 Player Tournament", "Price4PlayerTournButton", "Adjust the cost to play a 4 Player Tournament", "OnPrice4PlayerTournAdjust", AdjustablesItem.Type.CURRENCY, "Adjustables.price4PlayerTournament"),
                new ItemButton("8 Player Tournament", "Price8PlayerTournButton", "Adjust the cost to play a 8 Player Tournament", "OnPrice8PlayerTournAdjust", AdjustablesItem.Type.CURRENCY, "Adjustables.price8PlayerTournament"),

                new ItemButton("Free Play Mode", "FreePlayButton", "Turn Free Play On/Off", "", AdjustablesItem.Type.BOOL, "Adjustables.freePlayOn", 1, 0, 1, 1),
                new ItemButton("Swipe Card Mode", "SwipeCardModeButton", "Turn Card Swipe mode On/Off", "", AdjustablesItem.Type.BOOL, "Adjustables.swipeCardOn", 1, 0, 1, 1),
                new ItemDivider(),

                new ItemButton("Reset to Factory Defaults", "ResetButton", "Go to Menu to Reset ALL defaults - both COIN and GAME", "OnReset"),
                new ItemDivider(),

                new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
            };
        }
    }

    /// <summary>
    /// Resolves the handler strings above by reflection. Only public methods are found, so the
    /// handlers must stay public.
    /// </summary>
    public override MethodInfo CreateMethod(string memberName) {
        return typeof(MenuCoinAdjust).GetMethod(memberName);
    }

    /// <summary>
    /// Coin 1 edits Adjustables.coin1 between 5 and 1000 with skip 5 and default 25. The default
    /// lies in range and is a multiple of the skip, and Coin 2 uses the same limits.
    /// </summary>
    public void OnCoin1Adjust() {
        AdjustablesManager.instance.LoadEditMenu("Coin 1", AdjustablesItem.Type.CURRENCY, "Adjustables.coin1",
            min: 5, skip: 5, max: 1000, def: 25);
    }

    public void OnCoin2Adjust() {
        AdjustablesManager.instance.LoadEditMenu("Coin 2", AdjustablesItem.Type.CURRENCY, "Adjustables.coin2",
            min: 5, skip: 5, max: 1000, def: 25);
    }

    /// <summary>
    /// The Dollar Bill slot allows up to 2000 with a skip of 100 and a default of 100. These are
    /// larger than the coin slots' maximum of 1000 and default of 25.
    /// </summary>
    public void OnCoin3Adjust() {
        AdjustablesManager.instance.LoadEditMenu("Coin 3/Dollar Bill", AdjustablesItem.Type.CURRENCY, "Adjustables.dba",
            min: 5, skip: 100, max: 2000, def: 100);
    }

    public void OnPricePerPlayAdjust() {
        AdjustablesManager.instance.LoadEditMenu("Price Per Play", AdjustablesItem.Type.CURRENCY, "Adjustables.pricePerPlay",
            min: 5, skip: 5, max: 1000, def: 100);
    }

    public void OnPrice3FrameAdjust() {
        AdjustablesManager.instance.LoadEditMenu("Price 3 Frames", AdjustablesItem.Type.CURRENCY, "Adjustables.priceThreeFrame",
            min: 5, skip: 5, max: 1000, def: 100);
    }

    /// <summary>
    /// Tournament defaults scale with player count: 400 for four players and 800 for eight. Each
    /// maximum, 4000 and 8000, is ten times its default.
    /// </summary>
    public void OnPrice4PlayerTournAdjust() {
        AdjustablesManager.instance.LoadEditMenu("Price 4 Player Tour", AdjustablesItem.Type.CURRENCY, "Adjustables.price4PlayerTournament",
            min: 100, skip: 100, max: 4000, def: 400);
    }

    public void OnPrice8PlayerTournAdjust() {
        AdjustablesManager.instance.LoadEditMenu("Price 8 Player Tour", AdjustablesItem.Type.CURRENCY, "Adjustables.price8PlayerTournament",
            min: 100, skip: 100, max: 8000, def: 800);
    }

    /// <summary>
    /// Opens the CLEAR_ADJUSTABLES menu instead of resetting here, so the reset happens only from
    /// that menu.
    /// </summary>
    public void OnReset() {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.CLEAR_ADJUSTABLES);
    }

    /// <summary>
    /// DefineGameHardware runs before GoBack on every exit, after any edits made in this menu.
    /// </summary>
    public void OnBack() {
        HardwareSettings.DefineGameHardware();
        AdjustablesManager.instance.GoBack();
    }
}
