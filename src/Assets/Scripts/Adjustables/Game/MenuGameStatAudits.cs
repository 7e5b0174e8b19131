/*
 * Builds a read-only game statistics screen. It shows average score, strike and spare conversion,
 * gutter balls, score bands, 300 games, replay counts and special-frame strikes, plus Back. Awake
 * builds the list and, in home mode, drops one row by fixed index. CreateMenu then rewrites five
 * rows so each shows a count with its ratio to a related Audits total as a whole percent. Both
 * steps address rows by position, so the list order ties them together.
 */
using System.Collections.Generic;

public class MenuGameStatAudits : AdjustablesMenu
{

  public MenuGameStatAudits()
  {

  }

  protected override void Awake()
  {
    base.Awake();

    // By index: 0 title, 1 divider, 2 average score, 3 strikes, 4 spares, 5 gutter balls, 6 over
    // 100, 7 over 200, 8 300 games, 9 divider, 10 replays shown, 11 replays skipped, 12 nude
    // bowling frames, 13 beer-frame strikes, 14 red-pin strikes, 15 divider, 16 Back.
    menu = new List<AdjustablesItem>() {
      new ItemLabel("Game Stats",
          "Title", string.Empty, string.Empty,
          AdjustablesItem.Type.NONE, string.Empty),
      new ItemDivider(),
      new ItemLabel("Average Score",
          "AverageScoreLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.averageScore"),
      new ItemLabel("Strikes Converted",
          "StrikesConvertedLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.strikesConverted"),
      new ItemLabel("Spares Converted",
          "SparesConvertedLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.sparesConverted"),
      new ItemLabel("Gutter Balls",
          "GutterBallsLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.totalGutterballs"),
      new ItemLabel("Games Over 100",
          "Over100Label",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.gamesOver100"),
      new ItemLabel("Games Over 200",
          "Over200Label",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.gamesOver200"),
      new ItemLabel("300 Games",
          "300GamesLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.num300Games"),
       new ItemDivider(),
      new ItemLabel("Replays Shown",
          "ReplaysShownLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.replays"),
      new ItemLabel("Replays Skipped",
          "ReplaysSkippedLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.replaysSkipped"),
      new ItemLabel("Nude Bowling Frames",
          "NudeBowlFramesLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.nudeBowlFrames"),
       new ItemLabel("Beer Frame Strikes",
          "BeerFrameStrikeLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.beerFrameStrikes"),
      new ItemLabel("Red Pin Strikes",
          "RedPinStrikeLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.redPinStrikes"),
      new ItemDivider(),
      new ItemButton("Back",
          "BackButton", "Go Back to Previous Menu", "OnBack",
          AdjustablesItem.Type.NONE, string.Empty,
          0, 0, 0, 0)
    };

    // Index 12 is the nude bowling frames row. It comes after every index CreateMenu writes (3 to
    // 7), so those indices stay valid whether or not it is removed.
    if (HardwareSettings.IsHomeMode())
    {
      menu.RemoveAt(12);
    }
  }

  public override void CreateMenu()
  {
    base.CreateMenu();

    // Strike and spare ratios check the attempt count, so zero attempts shows 0%. For example, 7
    // strikes converted of 20 attempted gives 35.0 and shows 35%.
    int strikesPercentage = (int)(Audits.strikesAttempted == 0 ? 0 : ((double)Audits.strikesConverted / (double)Audits.strikesAttempted) * 100);
    string strikesTitle = string.Format(
        "Strikes Converted -- {0} of {1}:  {2}%", Audits.strikesConverted, Audits.strikesAttempted, strikesPercentage);
    menu[3].SetText(strikesTitle);

    int sparesPercentage = (int)(Audits.sparesAttempted == 0 ? 0 : ((double)Audits.sparesConverted / (double)Audits.sparesAttempted) * 100);
    string sparesTitle = string.Format(
        "Spares Converted -- {0} of {1}:  {2}%", Audits.sparesConverted, Audits.sparesAttempted, sparesPercentage);
    menu[4].SetText(sparesTitle);

    // Gutter balls and the two score bands check the numerator instead and divide by totalThrows
    // or gamesFinished. For example, 3 gutter balls in 40 throws gives 7.5, shown as 7% after the
    // int cast truncates.
    int gutterPercentage = (int)(Audits.totalGutterballs == 0 ? 0 : ((double)Audits.totalGutterballs / (double)Audits.totalThrows) * 100);
    string gutterTitle = string.Format(
        "Gutter Balls Per Throw -- {0} of {1}:  {2}%", Audits.totalGutterballs, Audits.totalThrows, gutterPercentage);
    menu[5].SetText(gutterTitle);

    int over100Percentage = (int)(Audits.gamesOver100 == 0 ? 0 : ((double)Audits.gamesOver100 / (double)Audits.gamesFinished) * 100);
    // The Awake label text is replaced with a score band, 100 to 199. Only the count and its
    // percent of finished games are shown, without the "of" total used by the rows above.
    string over100Title = string.Format(
        "Games 100 to 199 -- {0} : {1}%", Audits.gamesOver100, over100Percentage);
    menu[6].SetText(over100Title);

    int over200Percentage = (int)(Audits.gamesOver200 == 0 ? 0 : ((double)Audits.gamesOver200 / (double)Audits.gamesFinished) * 100);
    string over200Title = string.Format(
        "Games 200 to 299 -- {0} : {1}%", Audits.gamesOver200, over200Percentage);
    menu[7].SetText(over200Title);

  }

// Use reflection to look up a menu method by name.
public override System.Reflection.MethodInfo CreateMethod(string memberName)
  {
    // Resolves action names such as OnBack among this class's public methods; a missing name
    // yields null.
    return this.GetType().GetMethod(memberName);
  }

  public void OnClearAudits()
  {
    AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.CLEAR_AUDITS);
  }

  public void OnBack()
  {
    AdjustablesManager.instance.GoBack();
  }

}
