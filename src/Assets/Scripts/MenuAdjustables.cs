/*
 * Serves as the top operator settings menu. Its buttons open submenus through
 * AdjustablesManager.LoadMenu or go back. Awake picks one of two item lists from
 * HardwareSettings.IsHomeMode. The home list offers game settings, the two reset menus and Back.
 * The other list adds coin, ticket and printer submenus and an editable card-dispenser toggle.
 * Buttons name their handlers as strings, and CreateMethod turns those strings into methods of
 * this class.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public class MenuAdjustables : AdjustablesMenu
{
    public MenuAdjustables()
    {
    }

    protected override void Awake()
    {
        base.Awake();

        // Home mode drops the coin, ticket and printer entries and the dispenser toggle, so their
        // handlers are not reachable from that list.
        if (HardwareSettings.IsHomeMode())
        {
            menu = new List<AdjustablesItem>()
            {
                new ItemLabel("Operator Adjustables", "Title"),
                new ItemDivider(),
                new ItemButton("Game Adjustments", "GameAdjustButton", "Menu to adjust Game settings", "OnGameAdjust"),
                new ItemDivider(),
                new ItemButton("Reset Scores Menu", "ResetButton", "Reset High Scores", "OnResetScores"),
                new ItemButton("Reset to Factory Defaults", "ResetAllAdjustablesButton", "Reset ALL Game defaults", "OnClearAdjustables"),
                new ItemDivider(),
                new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
                new ItemDivider(),
                new ItemLabel("Questions? Have Suggestions for Settings? Contact Example Amusements Inc.: (555)-555-0100", "QuestionsLabel"),
            };
        }
        else
        {
            // The Dispense Cards entry has no callback. It is bound to
            // Adjustables.cardSpitterEnabled as a BOOL with step 1, range 0 to 1 and default 0,
            // and the nonzero step makes it editable in place.
            menu = new List<AdjustablesItem>()
            {
                new ItemLabel("Operator Adjustables", "Title"),
                new ItemDivider(),
                new ItemButton("Coin Adjustments", "CoinAdjustButton", "Menu to adjust Coin settings", "OnCoinAdjust"),
                new ItemButton("Game Adjustments", "GameAdjustButton", "Menu to adjust Game settings", "OnGameAdjust"),
                new ItemButton("Ticket Adjustments", "TicketAdjustmentButton", "Menu to adjust ticket settings", "OnTicketAdjust"),
                new ItemButton("Printer Adjustments", "PrinterAdjustmentButton", "Menu to adjust printer settings", "OnPrinterAdjust"),
                new ItemDivider(),
                new ItemButton("Dispense Cards", "DispenseCardsButton", "Enable or disable Card dispenser (if present)", "",
                               AdjustablesItem.Type.BOOL, "Adjustables.cardSpitterEnabled", 1, 0, 1, 0),
                new ItemDivider(),
                new ItemButton("Reset Scores Menu", "ResetButton", "Reset High Scores", "OnResetScores"),
                new ItemButton("Reset to Factory Defaults", "ResetAllAdjustablesButton", "Reset ALL defaults - both COIN and GAME", "OnClearAdjustables"),
                new ItemDivider(),
                new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
                new ItemDivider(),
                new ItemLabel("Questions? Have Suggestions for Settings? Contact Example Amusements Inc.: (555)-555-0100", "QuestionsLabel"),
            };
        }
    }

    public override MethodInfo CreateMethod(string memberName)
    {
        // Resolves the callback strings against this class only, so handlers must be public
        // methods declared here with the exact names used above.
        return typeof(MenuAdjustables).GetMethod(memberName);
    }

    public void OnCoinAdjust()
    {
        // Each submenu handler just asks the manager to show a menu, chosen by its Menus value.
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.COIN_ADJUST);
    }

    public void OnGameAdjust()
    {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.GAME_ADJUST);
    }

    public void OnTicketAdjust()
    {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.TICKET_ADJUST);
    }

    public void OnPrinterAdjust()
    {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.PRINTER_ADJUST);
    }

    public void OnResetScores()
    {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.CLEAR_SCORES);
    }

    public void OnClearAdjustables()
    {
        // Only opens the CLEAR_ADJUSTABLES menu; this method resets nothing itself.
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.CLEAR_ADJUSTABLES);
    }

    public void OnBack()
    {
        // Returns to the previous menu through the manager.
        AdjustablesManager.instance.GoBack();
    }

}
