/*
 * Builds the in-game settings menu: on/off toggles bound by name to Adjustables members, plus
 * Back. Only the auto-play toggle names a handler, OnEnableAIPlayer. CreateMethod finds it by
 * reflection, and it applies the stored setting to the AIPlayer component at once; the other
 * toggles have no handler in this class.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuInGameSettings : AdjustablesMenu
{

  public MenuInGameSettings()
  {

  }

  protected override void Awake()
  {
    base.Awake();

    menu = new List<AdjustablesItem>()
    {
      new ItemLabel("In-Game Settings",
          "Title", string.Empty, string.Empty,
          AdjustablesItem.Type.NONE, string.Empty),
      new ItemDivider(),
      new ItemButton("Auto Play",
          "AIPlayerButton",
          @"Turn On/Off Auto Play",
          "OnEnableAIPlayer",
          AdjustablesItem.Type.BOOL, "Adjustables.aiPlayer",
          1, 0, 1, 0),
      new ItemButton("Always Replay",
          "AlwaysReplayButton",
          @"If ON Will Show a Replay After Every Throw",
          string.Empty,
          AdjustablesItem.Type.BOOL, "Adjustables.alwaysReplay",
          1, 0, 1, 0),
      new ItemButton("Debug Replay",
          "OverPinsReplayButton",
          @"If ON, All Replays Will Be Shown From Above The Pins.",
          string.Empty,
          AdjustablesItem.Type.BOOL, "Adjustables.overheadReplay",
          1, 0, 1, 0),
      new ItemButton("Left/Right Marker",
          "LeftRightMarkerButton",
          @"Turn On/Off the Graphic to Set The Bowler Left/Right Position.",
          string.Empty,
          AdjustablesItem.Type.BOOL, "Adjustables.useLaneLeftRightMarker",
          1, 0, 1, 1),
      new ItemButton("One Step Hook",
          "OneStepHookButton",
          @"Adjust Hook One Button Press at a Time (ON) or Continuous (Off).",
          string.Empty,
          AdjustablesItem.Type.BOOL, "Adjustables.hookOneStep",
          1, 0, 1, 0),
      new ItemButton("Debug Messages",
          "DebugMessagesButton",
          @"If On Outputs Debug Messages to Player.log.",
          string.Empty,
          AdjustablesItem.Type.BOOL, "Adjustables.debugMessages",
          1, 0, 1, 0),
      new ItemDivider(),
      new ItemButton("Back",
          "BackButton", "Go Back to Previous Menu", "OnBack",
          AdjustablesItem.Type.NONE, string.Empty,
          0, 0, 0, 0)
    };
  }

  // Use reflection to look up a menu method by name.
  public override System.Reflection.MethodInfo CreateMethod(string memberName)
  {
    return this.GetType().GetMethod(memberName);
  }

  public void OnEnableAIPlayer()
  {
    // Needs an active GameObject named StartScene that carries an AIPlayer component. Find and
    // GetComponent return null otherwise, and the lines below would then throw.
    GameObject gameObj = GameObject.Find("StartScene");
    // The string overload looks the component up by type name, and the cast then gives the
    // AIPlayer instance.
    AIPlayer aiPlayer = (AIPlayer)gameObj.GetComponent("AIPlayer");

    // Only the value 1 enables auto play; 0 or any other value disables the component.
    aiPlayer.enabled = Adjustables.aiPlayer == 1 ? true : false;

  }

  public void OnBack()
  {
    AdjustablesManager.instance.GoBack();
  }

}
