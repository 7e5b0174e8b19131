/*
 * Shows a read-only audit page with a title, dividers and a Back button. Its three labels display
 * integer counters bound by the strings "Audits.threeFrameGames…", and Back returns through the
 * manager.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public class Menu3FrameGameAudits : AdjustablesMenu
{
    public Menu3FrameGameAudits()
    {
    }

    protected override void Awake()
    {
        base.Awake();

        menu = new List<AdjustablesItem>()
        {
            new ItemLabel("3-Frame Games Audits", "Title"),
            new ItemDivider(),
            new ItemLabel("3-Frame Games Started", "GameStartedLabel", "", "", AdjustablesItem.Type.INT, "Audits.threeFrameGamesStarted"),
            new ItemLabel("3-Frame Games 1st Continue (Frame 4-6)", "GameContinue1Label", "", "", AdjustablesItem.Type.INT, "Audits.threeFrameGames1Continue"),
            new ItemLabel("3-Frame Games 2nd Continue (Frames 7-10)", "GameContinue2Label", "", "", AdjustablesItem.Type.INT, "Audits.threeFrameGames2Continue"),
            new ItemDivider(),
            new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
        };
    }

    public override MethodInfo CreateMethod(string memberName)
    {
        // Callback names such as "OnBack" resolve here by reflection. GetMethod finds only public
        // members and returns null when nothing matches, so each handler must stay public under
        // its exact name.
        return typeof(Menu3FrameGameAudits).GetMethod(memberName);
    }

    public void OnBack()
    {
        AdjustablesManager.instance.GoBack();
    }

}
