/*
 * Builds the game-adjustments menu. It holds toggles and numeric settings bound by name to
 * Adjustables members, buttons that open sub-menus, a factory-reset button and Back. Awake picks
 * the reset button's help text from HardwareSettings.IsHomeMode and builds the fixed list. It then
 * inserts an adult-mode button only when Settings.Instance.FamilyMode is false. Button action
 * strings name the public methods below, which CreateMethod finds by reflection; each handler
 * passes a menu id to AdjustablesManager.instance.LoadMenu or goes back.
 */
using System.Collections.Generic;

public class MenuGameAdjust : AdjustablesMenu
{
  /// <summary>
  /// Index 2 sits right after the title and divider, so inserting the adult-mode button here moves
  /// every later item, starting with the time-out toggle, down one place.
  /// </summary>
  private const int AdultModeButtonIdx = 2;

  public MenuGameAdjust()
  {

  }

  protected override void Awake()
  {
    base.Awake();

    string resetAllMessage;

    // Only the reset button's help text changes with the mode: home mode mentions game defaults
    // only, other modes say coin and game defaults are both reset. The button calls
    // OnClearAdjustables either way.
    if (HardwareSettings.IsHomeMode())
      resetAllMessage = @"Reset ALL Game defaults";
    else
      resetAllMessage = @"Reset ALL defaults - both COIN and GAME";

    AdjustablesItem adultGameItem;

    // Items whose fourth argument is empty call no method in this class. The rest name a public
    // method below, spelled exactly, for CreateMethod to find.
    menu = new List<AdjustablesItem>() 
    {
      new ItemLabel("Game Adjustments",
          "Title", string.Empty, string.Empty,
          AdjustablesItem.Type.NONE, string.Empty),
      new ItemDivider(),
      new ItemButton("Game/Menu Time Outs",
          "TimeOutEnabledButton",
          @"If this is OFF the game and menus will not time out",
          string.Empty,
          AdjustablesItem.Type.BOOL, "Adjustables.timeoutsEnabled",
          1, 0, 1, 1),
      new ItemButton("Time Out Seconds Menus",
		  	"TimeOutMenusButton",
          @"How many seconds of no trackball activity will the menus time out and go back to attract.",
          string.Empty,
          AdjustablesItem.Type.INT, "Adjustables.timeOutSecondsMenus",
          5, 20, 90, 30),
      new ItemButton("Time Out Seconds Game",
		  	"TimeOutGameButton",
          @"How many seconds of no trackball activity will the game time out and go back to attract.",
          string.Empty,
          AdjustablesItem.Type.INT, "Adjustables.timeOutSecondsGame",
          5, 30, 120, 90),
      new ItemButton("Red Pin Game",
		  	"RedPinGameButton",
          @"Features one randomly placed Red Pin per frame.",
          string.Empty,
          AdjustablesItem.Type.BOOL, "Adjustables.redPinGame",
          1, 0, 1, 0),
      new ItemButton("Pro Mode Physics",
          "ProModePhysicsButton",
          @"Pro Mode Physics matches real bowling. If Pro Mode is off, there will be more pin action and more strikes.",
          string.Empty,
          AdjustablesItem.Type.BOOL, "Adjustables.proMode",
          1, 0, 1, 1),
      new ItemButton("Starting Frame",
          "StartFrameButton",
          @"Start the game in any frame. Scoresheet is filled with strikes up to the starting frame.",
          string.Empty,
          AdjustablesItem.Type.INT, "Adjustables.startFrame",
          1, 1, 10, 1),
      new ItemButton("Tournaments Available",
		  	"TournamentButton",
          @"Show option to start a Tournament in the Menu.",
          string.Empty,
          AdjustablesItem.Type.BOOL, "Adjustables.tournaments",
          1, 0, 1, 1),
      new ItemButton("One Player Game Only",
          "OnePlayerGameOnlyButton",
          @"If this is on all games are one player only, otherwise games are one to four players",
          string.Empty,
          AdjustablesItem.Type.BOOL, "Adjustables.onePlayerGameOnly",
          1, 0, 1, 0),
      new ItemButton("In-Game Settings", "InGameSettingsButton", "Menu to adjust In-Game settings", "OnInGameSettings"),
          new ItemDivider(),
      new ItemButton("Reset to Factory Defaults",
		  	"ResetAllAdjustablesButton",
          resetAllMessage, "OnClearAdjustables",
          AdjustablesItem.Type.NONE, string.Empty,
          0, 0, 0, 0),
      new ItemDivider(),
      new ItemButton("Back", "BackButton",
          "Go Back to Previous Menu", "OnBack",
          AdjustablesItem.Type.NONE, string.Empty,
          0, 0, 0, 0),
      new ItemDivider(),
      new ItemLabel("Questions? Have Suggestions for Settings? Contact Brightlane Amusements Co.: (555)-010-0142",
          "QuestionsLabel",
          string.Empty, string.Empty,
          AdjustablesItem.Type.NONE, string.Empty)
    };

    // In family mode the adult-mode entry is left out entirely, so ADULT_MODE_CONFIRM cannot be
    // opened from this menu.
    if (!Settings.Instance.FamilyMode)
    {
      adultGameItem = new ItemButton("Adult Mode Settings",
        "AdultGameButton",
        @"Goes to menu to turn Adult Mode On or Off or set Start/End times.",
        "OnActivateAdultMode",
        AdjustablesItem.Type.NONE, string.Empty,
        0, 0, 0, 0);
      menu.Insert(AdultModeButtonIdx, adultGameItem);
    }
  }

  // Use reflection to look up a menu method by name.
  public override System.Reflection.MethodInfo CreateMethod(string memberName)
  {
    // Resolves the action names used above, such as OnInGameSettings, OnClearAdjustables and
    // OnActivateAdultMode, among this class's public methods.
    return this.GetType().GetMethod(memberName);
  }

  public void OnResetScores()
  {
    AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.CLEAR_SCORES);
  }

  public void OnClearAdjustables()
  {
    // This only opens the CLEAR_ADJUSTABLES menu; no value is changed in this method.
    AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.CLEAR_ADJUSTABLES);
  }

  public void OnActivateAdultMode()
  {
    // Reached only through the button that Awake adds outside family mode.
    AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.ADULT_MODE_CONFIRM);
  }

  public void OnInGameSettings()
  {
    AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.IN_GAME_SETTINGS);
  }

  public void OnTicketAdjust()
  {
    AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.TICKET_ADJUST);
  }

  public void OnBack()
  {
    AdjustablesManager.instance.GoBack();
  }

}
