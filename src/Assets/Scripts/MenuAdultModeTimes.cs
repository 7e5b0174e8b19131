/*
 * Edits the daily start and end hours of adult mode with two editable buttons. They are bound to
 * Adjustables.adultModeStartTime and adultModeEndTime and step by 100 between 100 and 2400. The
 * captions are rewritten as text such as "Start Time: 4:00 PM" when the menu is created and
 * whenever a button's callback runs. Accept switches the stored mode to timed and saves, while
 * Cancel only returns.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public class MenuAdultModeTimes : AdjustablesMenu
{
    /// <summary>
    /// These are list positions of the two time buttons and must match their order in Awake.
    /// </summary>
    private const int StartTimeButtonIdx = 2;
    private const int EndTimeButtonIdx = 3;

    public MenuAdultModeTimes()
    {
    }

    protected override void Awake()
    {
        base.Awake();

        // The default values 1600 and 400 would read as 4:00 PM and 4:00 AM.
        menu = new List<AdjustablesItem>()
        {
            new ItemLabel("Set Adult Mode Start/End Times", "Title"),
            new ItemDivider(),

            new ItemButton("Start Time", "StartTimeButton", "Use Trackball Left/Right to choose the time that Adult Mode will be turned on each day",
                           "OnSetAdultStartTime", AdjustablesItem.Type.INT, "Adjustables.adultModeStartTime", 100, 100, 2400, 1600),
            new ItemButton("End Time", "EndTimeButton", "Use Trackball Left/Right to choose the time that Adult Mode will be turned off each day",
                           "OnSetAdultEndTime", AdjustablesItem.Type.INT, "Adjustables.adultModeEndTime", 100, 100, 2400, 400),
            new ItemDivider(),

            new ItemButton("Cancel", "CancelButton", "Cancel Settings and go back to previous menu", "OnCancel"),
            new ItemDivider(),

            new ItemButton("Accept Times", "BackButton", "Accept times and go back to previous menu", "OnBack"),
        };
    }

    public override MethodInfo CreateMethod(string memberName)
    {
        return typeof(MenuAdultModeTimes).GetMethod(memberName);
    }

    public override void CreateMenu()
    {
        base.CreateMenu();

        // Overwrites the captions that GetButtonText set in Create, replacing them with the
        // formatted hour.
        string timeString = String.Format("Start Time: {0}", GetTimeString(Adjustables.adultModeStartTime));
        menu[StartTimeButtonIdx].SetText(timeString);

        timeString = String.Format("End Time: {0}", GetTimeString(Adjustables.adultModeEndTime));
        menu[EndTimeButtonIdx].SetText(timeString);
    }

    /// <summary>
    /// Uses the same conversion as the confirm menu: 100 gives "1:00 AM", 1300 gives "1:00 PM", and
    /// 2400 gives "12:00 AM".
    /// </summary>
    private string GetTimeString(int militaryTime)
    {
        string amPm = "AM";

        int hour = militaryTime / 100;
        if (hour >= 12)
        {
            if (hour == 24)
            {
                amPm = "AM";
            }
            else
            {
                amPm = "PM";
            }

            if (hour >= 13)
            {
                hour -= 12;
            }
        }

        return String.Format("{0}:00 {1}", hour, amPm);
    }

    public void OnSetAdultStartTime()
    {
        // Rebuilds the caption from the value currently stored in Adjustables.
        string timeString = String.Format("Start Time: {0}", GetTimeString(Adjustables.adultModeStartTime));
        menu[StartTimeButtonIdx].SetText(timeString);
    }

    public void OnSetAdultEndTime()
    {
        string timeString = String.Format("End Time: {0}", GetTimeString(Adjustables.adultModeEndTime));
        menu[EndTimeButtonIdx].SetText(timeString);
    }

    public void OnCancel()
    {
        // Leaves adultGameOn and adultModeTimes as they were and does not call Save.
        AdjustablesManager.instance.GoBack();
    }

    public void OnBack()
    {
        // Accepting turns off always-on and turns on the schedule, so the confirm menu then shows
        // the start and end times.
        Adjustables.adultGameOn = 0;
        Adjustables.adultModeTimes = 1;

        Adjustables.Save();
        AdjustablesManager.instance.GoBack();
    }

}
