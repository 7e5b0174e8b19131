/*
 * Builds the top-level game audits menu. It shows total and lifetime play counts, games by player
 * count and tournament size, then buttons to more detailed audit menus, a clear-audits action and
 * Back. Count rows are labels bound by name to Audits or LifetimeAudits members. Each button's
 * action string matches a public method below that CreateMethod finds by reflection. Each of those
 * methods only asks AdjustablesManager.instance to load another menu or go back.
 */
using System.Collections.Generic;

public class MenuGameAudits : AdjustablesMenu
{

  public MenuGameAudits()
  {

  }

  protected override void Awake()
  {
    base.Awake();

    string clearAuditsMessage;

    // The clear button's help text depends on the mode; outside home mode it says that both coin
    // and game audits are reset.
    if (HardwareSettings.IsHomeMode())
      clearAuditsMessage = @"Reset ALL Game Audits";
    else
      clearAuditsMessage = @"Reset all Audits - both COIN and GAME";

    // Lifetime Plays is the only row here bound to LifetimeAudits; every other count row reads
    // Audits.
    menu = new List<AdjustablesItem>() {
      new ItemLabel("Game Audits",
          "Title", string.Empty, string.Empty,
          AdjustablesItem.Type.NONE, string.Empty),
      new ItemDivider(),
      new ItemLabel("Total Plays",
          "TotalPlaysLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.totalPlays"),
      new ItemLabel("Lifetime Plays",
          "PlaysLifetimeLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "LifetimeAudits.plays"),
      new ItemDivider(),
      new ItemLabel("1 Player Games",
          "1PlayerGamesLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.onePlayerGames"),
      new ItemLabel("2 Player Games",
          "2PlayerGamesLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.twoPlayerGames"),
      new ItemLabel("3 Player Games",
          "3PlayerGamesLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.threePlayerGames"),
      new ItemLabel("4 Player Games",
          "4PlayerGamesLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.fourPlayerGames"),
      new ItemLabel("4 Player Tournament",
          "4PlayerTournamentLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.fourPlayerTournaments"),
      new ItemLabel("8 Player Tournament",
          "8PlayerTournamentLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.eightPlayerTournaments"),
      new ItemDivider(),
      new ItemButton("Game Stats",
          "GameStatsButton",
          "View Audits of Various Game Statistics",
          "GameStatsAudits",
          AdjustablesItem.Type.NONE, string.Empty,
          0, 0, 0, 0),
     new ItemButton("Family Guy Stats",
         "FamilyGuyAuditsButton",
         "View Audits Specific to the Family Guy Characters",
         "FamilyGuyAudits",
         AdjustablesItem.Type.NONE, string.Empty,
         0, 0, 0, 0),
     new ItemButton("3-Frame Game Audits", "ThreeFrameAuditsButton", "View 3-Frame Game Audits", "ThreeFrameAuditsMenu"),
      new ItemDivider(),
      new ItemButton("Clear Current Audits",
      "ClearAuditsButton",
          clearAuditsMessage,
          "OnClearAudits",
          AdjustablesItem.Type.NONE, string.Empty,
          0, 0, 0, 0),
      new ItemDivider(),
      new ItemButton("Back", "BackButton",
          "Go Back to Previous Menu",
          "OnBack",
          AdjustablesItem.Type.NONE, string.Empty,
          0, 0, 0, 0)
    };
  }

  // Use reflection to look up a menu method by name.
  public override System.Reflection.MethodInfo CreateMethod(string memberName)
  {
    // GameStatsAudits, FamilyGuyAudits and ThreeFrameAuditsMenu lack the On prefix but are
    // resolved the same way. Renaming any of them means changing its button's action string as
    // well.
    return this.GetType().GetMethod(memberName);
  }

   public void GameStatsAudits()
  {
    AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.GAME_STATS_AUDITS);
  }

   public void FamilyGuyAudits()
  {
    // Opens the per-character audit menu registered as GAME_FAMILY_GUY_STATS_AUDITS.
    AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.GAME_FAMILY_GUY_STATS_AUDITS);
  }

  public void OnClearAudits()
  {
    // Clearing is left to the CLEAR_AUDITS menu; this method only navigates there.
    AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.CLEAR_AUDITS);
  }

  public void ThreeFrameAuditsMenu()
  {
    AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.THREE_FRAME_GAME_AUDITS);
  }

  public void OnBack()
  {
    AdjustablesManager.instance.GoBack();
  }

}
