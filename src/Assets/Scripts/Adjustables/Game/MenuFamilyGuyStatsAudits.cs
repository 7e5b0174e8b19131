/*
 * Builds a read-only audit screen that lists, for each of eight characters, the number of plays
 * with that character and that character's average score, followed by a Back button. Awake fills
 * the inherited menu list with labels. The last argument of each label names the Audits member for
 * that row. CreateMenu then rewrites the text of the eight play rows so each shows its count, the
 * total play count and the share as a whole percent. Button actions are method names that
 * CreateMethod resolves by reflection, and the handlers ask AdjustablesManager to open another
 * menu or go back.
 */
using System;
using System.Collections.Generic;

public class MenuFamilyGuyStatsAudits : AdjustablesMenu
{

  public MenuFamilyGuyStatsAudits()
  {

  }

  protected override void Awake()
  {
    base.Awake();

    // Position in this list matters: index 0 is the title, 1 a divider, and 2 through 9 are the
    // play rows in the same character order that CreateMenu writes by number. Adding or moving an
    // item before index 10 makes CreateMenu overwrite the wrong rows. The average-score rows are
    // never touched by CreateMenu and keep the text given here.
    menu = new List<AdjustablesItem>() {
      new ItemLabel("Family Guy Audits",
          "Title", string.Empty, string.Empty,
          AdjustablesItem.Type.NONE, string.Empty),
      new ItemDivider(),
      new ItemLabel("Plays With Peter",
          "PeterGamesLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.peterPlays"),
      new ItemLabel("Plays With Lois",
          "LoisGamesLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.loisPlays"),
      new ItemLabel("Plays With Brian",
          "BrianGamesLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.brianPlays"),
      new ItemLabel("Plays With Stewie",
          "StewieGamesLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.stewiePlays"),
      new ItemLabel("Plays With Chris",
          "ChrisGamesLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.chrisPlays"),
      new ItemLabel("Plays With Meg",
          "MegGamesLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.megPlays"),
      new ItemLabel("Plays With Quagmire",
          "QuagmireGamesLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.quagmirePlays"),
      new ItemLabel("Plays With Cleveland",
          "ClevelandGamesLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.clevelandPlays"),
         new ItemDivider(),
      new ItemLabel("Average Scores Include All Tournament Games",
          "AvgScoreLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.NONE, string.Empty),
      new ItemLabel("Average Score With Peter",
          "PeterAvgScoreLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.peterAvgScore"),
      new ItemLabel("Average Score With Lois",
          "LoisAvgScoreLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.loisAvgScore"),
      new ItemLabel("Average Score With Brian",
          "BrianAvgScoreLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.brianAvgScore"),
      new ItemLabel("Average Score With Stewie",
          "StewieAvgScoreLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.stewieAvgScore"),
      new ItemLabel("Average Score With Chris",
          "ChrisAvgScoreLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.chrisAvgScore"),
      new ItemLabel("Average Score With Meg",
          "MegAvgScoreLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.megAvgScore"),
      new ItemLabel("Average Score With Quagmire",
          "QuagmireAvgScoreLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.quagmireAvgScore"),
      new ItemLabel("Average Score With Cleveland",
          "ClevelandAvgScoreLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.INT, "Audits.clevelandAvgScore"),
     new ItemDivider(),
      new ItemButton("Back",
          "BackButton", string.Empty, "OnBack",
          AdjustablesItem.Type.NONE, string.Empty,
          0, 0, 0, 0)
    };
  }

  public override void CreateMenu()
  {
    // The play-row texts are set after the base call returns and rely on the menu list that Awake
    // has already built.
    base.CreateMenu();

    // A zero count gives 0 without dividing. Otherwise the share is computed in double and the int
    // cast truncates: 5 plays out of 12 gives 41.67 and shows 41%, and 1 of 3 shows 33%.
    int peterPercentage = (int)(Audits.peterPlays == 0 ? 0 : ((double)Audits.peterPlays / (double)Audits.totalPlays) * 100);
    string peterTitle = string.Format(
        "Plays With Peter -- {0} of {1}:  {2}%", Audits.peterPlays, Audits.totalPlays, peterPercentage);
    // Index 2 is the first play row from Awake; each block below writes the next index, ending at
    // 9.
    menu[2].SetText(peterTitle);

    int loisPercentage = (int)(Audits.loisPlays == 0 ? 0 : ((double)Audits.loisPlays / (double)Audits.totalPlays) * 100);
    string loisTitle = string.Format(
        "Plays With Lois -- {0} of {1}:  {2}%", Audits.loisPlays, Audits.totalPlays, loisPercentage);
    menu[3].SetText(loisTitle);

    int brianPercentage = (int)(Audits.brianPlays == 0 ? 0 : ((double)Audits.brianPlays / (double)Audits.totalPlays) * 100);
    string brianTitle = string.Format(
        "Plays With Brian -- {0} of {1}:  {2}%", Audits.brianPlays, Audits.totalPlays, brianPercentage);
    menu[4].SetText(brianTitle);

    int stewiePercentage = (int)(Audits.stewiePlays == 0 ? 0 : ((double)Audits.stewiePlays / (double)Audits.totalPlays) * 100);
    string stewieTitle = string.Format(
        "Plays With Stewie -- {0} of {1}:  {2}%", Audits.stewiePlays, Audits.totalPlays, stewiePercentage);
    menu[5].SetText(stewieTitle);

    int chrisPercentage = (int)(Audits.chrisPlays == 0 ? 0 : ((double)Audits.chrisPlays / (double)Audits.totalPlays) * 100);
    string chrisTitle = string.Format(
        "Plays With Chris -- {0} of {1}:  {2}%", Audits.chrisPlays, Audits.totalPlays, chrisPercentage);
    menu[6].SetText(chrisTitle);

    int megPercentage = (int)(Audits.megPlays == 0 ? 0 : ((double)Audits.megPlays / (double)Audits.totalPlays) * 100);
    string megTitle = string.Format(
        "Plays With Meg -- {0} of {1}:  {2}%", Audits.megPlays, Audits.totalPlays, megPercentage);
    menu[7].SetText(megTitle);

    int quagmirePercentage = (int)(Audits.quagmirePlays == 0 ? 0 : ((double)Audits.quagmirePlays / (double)Audits.totalPlays) * 100);
    string quagmireTitle = string.Format(
        "Plays With Quagmire -- {0} of {1}:  {2}%", Audits.quagmirePlays, Audits.totalPlays, quagmirePercentage);
    menu[8].SetText(quagmireTitle);

    int clevelandPercentage = (int)(Audits.clevelandPlays == 0 ? 0 : ((double)Audits.clevelandPlays / (double)Audits.totalPlays) * 100);
    string clevelandTitle = string.Format(
        "Plays With Cleveland -- {0} of {1}:  {2}%", Audits.clevelandPlays, Audits.totalPlays, clevelandPercentage);
    // Each percentage is truncated on its own, so the eight shown values can add up to less than
    // 100 even when the counts add up to the total.
    menu[9].SetText(clevelandTitle);

  }

  // Use reflection to look up a menu method by name.
  public override System.Reflection.MethodInfo CreateMethod(string memberName)
  {
    // GetType returns the runtime type, so a subclass's public methods are found too. A name with
    // no public method yields null, and an overloaded name throws AmbiguousMatchException, so each
    // button action such as OnBack must match exactly one public method.
    return this.GetType().GetMethod(memberName);
  }

  public void OnClearAudits()
  {
    AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.CLEAR_AUDITS);
  }

  public void OnBack()
  {
    // Where Back lands depends on AdjustablesManager's navigation, not on any menu fixed in this
    // class.
    AdjustablesManager.instance.GoBack();
  }

}
