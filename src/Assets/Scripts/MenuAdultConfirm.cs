/*
 * Lets the operator set adult mode always off, always on, or on a daily schedule, and shows the
 * current state in two labels. The state is the pair Adjustables.adultGameOn and adultModeTimes.
 * The Off and On buttons write that pair, refresh the labels and save. The schedule button opens
 * the times menu, and that menu's Accept sets the timed state.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class MenuAdultConfirm : AdjustablesMenu
{
    /// <summary>
    /// These are positions in the menu list, not names. Position 5 is
    /// AdultModeCurrentStatusHeaderLabel2 and position 6 is AdultModeCurrentStatusLabel. Inserting
    /// or removing items above them moves the status text.
    /// </summary>
    private const int AdultModeStatusOneIdx = 5;
    private const int AdultModeStatusTwoIdx = 6;

    public MenuAdultConfirm()
    {
    }

    protected override void Awake()
    {
        base.Awake();

        menu = new List<AdjustablesItem>()
        {
            new ItemLabel("Activate Adult Mode Game", "Title"),
            new ItemDivider(),

            new ItemLabel("Turning on Adult Mode will enable video and audio clips from the Family Guy show that may contain violence or sexual content.", "AdultModeExplanationLabel5"),
            new ItemDivider(),

            new ItemLabel("Current Status", "AdultModeSettingHeaderLabel"),
            new ItemLabel("", "AdultModeCurrentStatusHeaderLabel2"),
            new ItemLabel("Adult Mode Off", "AdultModeCurrentStatusLabel"),
            new ItemLabel("", "AdultModeCurrentStatusLabel2"),
            new ItemDivider(),

            new ItemButton("Set Adult Mode Always OFF", "AdultModeOffButton", "Select to Turn Off Adult Mode.", "OnAdultModeAlwaysOff"),
            new ItemButton("Set Adult Mode Always ON", "AdultModeOnButton", "Select to Turn On Adult Mode. Will Be Active Always.", "OnAdultModeAlwaysOn"),
            new ItemButton("Set Adult Mode Start/End Time", "SetActiveTimesButton", "Go to Menu to Set a Start Time and End Time For Adult Mode to be Active", "OnSetAdultModeTimes"),
            new ItemDivider(),

            new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
        };
    }

    public override MethodInfo CreateMethod(string memberName)
    {
        return typeof(MenuAdultConfirm).GetMethod(memberName);
    }

    public override void CreateMenu()
    {
        base.CreateMenu();

        // Runs after base.CreateMenu, which must already have produced the label objects that
        // GameObj and SetText use. The z scale stays 1.
        Vector3 labelScale = new Vector3(1.2f, 1.2f, 1f);
        menu[AdultModeStatusOneIdx].GameObj.transform.localScale = labelScale;
        menu[AdultModeStatusTwoIdx].GameObj.transform.localScale = labelScale;

        SetAdultModeStatus();
    }

    private void SetAdultModeStatus()
    {
        // Timed mode wins whenever adultModeTimes is 1, whatever adultGameOn holds. Other
        // combinations, such as adultGameOn 2 with adultModeTimes 0, leave the labels unchanged.
        if (Adjustables.adultGameOn == 0 && Adjustables.adultModeTimes == 0)
        {
            menu[AdultModeStatusOneIdx].SetText("Adult Mode Always OFF");
            menu[AdultModeStatusTwoIdx].SetText(string.Empty);
        }
        else if (Adjustables.adultGameOn == 1 && Adjustables.adultModeTimes == 0)
        {
            menu[AdultModeStatusOneIdx].SetText("Adult Mode Always ON");
            menu[AdultModeStatusTwoIdx].SetText(string.Empty);
        }
        else if (Adjustables.adultModeTimes == 1)
        {
            string timeText = string.Empty;
            string time = GetTimeString(Adjustables.adultModeStartTime);
            timeText = String.Format("Adult Mode Start: {0}", time);
            menu[AdultModeStatusOneIdx].SetText(timeText);

            time = GetTimeString(Adjustables.adultModeEndTime);
            timeText = String.Format("Adult Mode End: {0}", time);
            menu[AdultModeStatusTwoIdx].SetText(timeText);
        }
    }

    /// <summary>
    /// Keeps only the hour. For example, 1630 / 100 gives 16, which becomes "4:00 PM". 1200 stays
    /// "12:00 PM" and 2400 becomes "12:00 AM". Values 0 through 1159 keep AM with the hour
    /// unchanged, so 0 shows "0:00 AM".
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

    public void OnAdultModeAlwaysOff()
    {
        Adjustables.adultGameOn = 0;
        // Clearing adultModeTimes as well is what lets the Off state replace an active schedule.
        Adjustables.adultModeTimes = 0;

        SetAdultModeStatus();
        // Saves after the labels are refreshed, so both the screen and the stored settings reflect
        // the new pair.
        Adjustables.Save();
    }

    public void OnAdultModeAlwaysOn()
    {
        Adjustables.adultGameOn = 1;
        Adjustables.adultModeTimes = 0;

        SetAdultModeStatus();
        Adjustables.Save();
    }

    public void OnSetAdultModeTimes()
    {
        // Does not change the mode here; the times menu sets adultModeTimes only when its Accept
        // button is used.
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.ADULT_MODE_TIMES);
    }

    public void OnBack()
    {
        AdjustablesManager.instance.GoBack();
    }

}
