/*
 * Serves as the audit hub menu. Its buttons open the audit pages or the clear-audits menu through
 * AdjustablesManager.LoadMenu, and Back returns through GoBack. Awake chooses the list from
 * HardwareSettings.IsHomeMode. In home mode it lists only game audits and clearing. Otherwise it
 * adds coin, ticket and printer audits and a note that clearing covers both coin and game.
 */
using System.Collections.Generic;
using System.Reflection;

public class MenuAudits : AdjustablesMenu
{
    public MenuAudits()
    {
    }

    protected override void Awake()
    {
        base.Awake();

        // Home mode leaves out the coin, ticket and printer audit buttons and the warning about
        // clearing both groups.
        if (HardwareSettings.IsHomeMode())
        {
            menu = new List<AdjustablesItem>()
            {
                new ItemLabel("Audits", "Title"),
                new ItemDivider(),
                new ItemButton("Game Audits", "GameAuditsButton", "View Game Audits", "OnGameAudits"),
                new ItemDivider(),
                new ItemButton("Clear Current Audits", "ClearAuditsButton", "Reset all Audits", "OnClearAudits"),
                new ItemDivider(),
                new ItemLabel("Please Clear Audits after changes are made to ensure correct data tracking", "ClearAuditsWarningLabel2"),
                new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
            };
        }
        else
        {
            menu = new List<AdjustablesItem>()
            {
                new ItemLabel("Audits", "Title"),
                new ItemDivider(),
                new ItemButton("Coin Audits", "CoinAuditsButton", "View Coin Audits", "OnCoinAudits"),
                new ItemButton("Game Audits", "GameAuditsButton", "View Game Audits", "OnGameAudits"),
                new ItemButton("Ticket Audits", "TicketAuditsButton", "View Ticket Audits", "OnTicketAudits"),
                new ItemButton("Printer Audits", "PrinterAuditsButton", "View Printer Audits", "OnPrinterAudits"),
                new ItemDivider(),
                new ItemButton("Clear Current Audits", "ClearAuditsButton", "Reset all Audits - both COIN and GAME", "OnClearAudits"),
                new ItemLabel("NOTE: This clears ALL audits - both COIN and GAME", "ClearAuditsWarningLabel"),
                new ItemDivider(),
                new ItemLabel("Please Clear Audits after changes are made to ensure correct data tracking", "ClearAuditsWarningLabel2"),
                new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
            };
        }
    }

    public override MethodInfo CreateMethod(string memberName)
    {
        // Resolves the callback strings by reflection against this class, so each handler must be
        // public and match its string exactly.
        return typeof(MenuAudits).GetMethod(memberName);
    }

    public void OnCoinAudits()
    {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.COIN_AUDITS);
    }

    public void OnGameAudits()
    {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.GAME_AUDITS);
    }

    public void OnTicketAudits()
    {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.TICKET_AUDITS);
    }

    public void OnPrinterAudits()
    {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.PRINTER_AUDITS);
    }

    public void OnClearAudits()
    {
        // Only opens the CLEAR_AUDITS menu; no counters change in this method.
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.CLEAR_AUDITS);
    }

    public void OnBack()
    {
        AdjustablesManager.instance.GoBack();
    }

}
