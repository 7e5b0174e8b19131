/*
 * Lets the operator choose a new date and time and write it to the system clock. The year through
 * AM/PM buttons are tied by strings such as "DateEntry.year" to the static DateEntry fields, which
 * OnApplyNewDate reads. It clamps the day to the month's length, converts the 12-hour entry to
 * 24-hour, then runs date and hwclock through sudo. A non-zero result puts an error in the help
 * text and keeps the app running; success quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;

public class MenuSetDateTime : AdjustablesMenu
{
    private Text currentDateText;
    
    protected override void Awake()
    {
        base.Awake();
                
        menu = new List<AdjustablesItem>
        {
            new ItemLabel("Set Date/Time", "Title", "", "",  AdjustablesItem.Type.NONE, ""),
            new ItemLabel("Current Date:", "DateHeader", "", "",  AdjustablesItem.Type.NONE, ""),
            new ItemLabel("now", "DateTimeLabel", "", "",  AdjustablesItem.Type.NONE, ""),
            new ItemDivider(),
            new ItemButton("New Year", "YearButton", "Use Trackball Left/Right To Set New Year", "",  AdjustablesItem.Type.INT, "DateEntry.year", 1, 2013, 2100, (ulong)(DateTime.Now.Year < 2013 ? 2013 : DateTime.Now.Year)),
            new ItemButton("New Month", "MonthButton", "Use Trackball Left/Right To Set New Month", "",  AdjustablesItem.Type.INT, "DateEntry.month", 1, 1, 12, (ulong)DateTime.Now.Month),
            new ItemButton("New Day", "DayButton", "Use Trackball Left/Right To Set New Day", "",  AdjustablesItem.Type.INT, "DateEntry.day", 1, 1, 31, (ulong)DateTime.Now.Day),
            new ItemButton("New Hour", "HourButton", "Use Trackball Left/Right To Set New Hour", "",  AdjustablesItem.Type.INT, "DateEntry.hour", 1, 1, 12, (ulong)DateTime.Now.Hour),
            new ItemButton("New Minute", "MinuteButton", "Use Trackball Left/Right To Set New Minute", "",  AdjustablesItem.Type.INT, "DateEntry.minute", 1, 0, 59, (ulong)DateTime.Now.Minute),
            new ItemButton("New AM/PM", "AM_PMButton", "Use Trackball Left/Right To Set AM or PM", "",  AdjustablesItem.Type.BOOL, "DateEntry.ampm", 1, 0, 1, 0),
            new ItemDivider(),
            new ItemButton("Apply Date and Reboot", "ApplyDateButton", "Apply the New Date/Time -- THIS WILL REBOOT THE SYSTEM", "OnApplyNewDate",  AdjustablesItem.Type.NONE, ""),
            new ItemDivider(),
            new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack",  AdjustablesItem.Type.NONE, "")
        };
    }

    public override System.Reflection.MethodInfo CreateMethod(string memberName)
	{
		return typeof(MenuSetDateTime).GetMethod(memberName);
    }
    
    public override void CreateMenu()
    {
        base.CreateMenu();
        GameObject go = GameObject.Find("DateTimeLabel");
        currentDateText = go.GetComponent<Text>();
    }

    protected override void Update()
    {
        base.Update();
        if (currentDateText != null)
        {
            currentDateText.text = DateTime.Now.ToString("ddd, MMM d, yyyy h:mm:ss tt");                
        }
    }

    /// <summary>
    /// Uses the Gregorian rule: a year divisible by 400 is a leap year, one divisible by 100 is
    /// not, and one divisible by 4 is. So 2000 is a leap year and 1900 is not.
    /// </summary>
    bool isLeapYear(int year)
    {
        if (year % 400 == 0)
        {
            return true;
        }

        if (year % 100 == 0)
        {
            return false;
        }
        
        if (year % 4 == 0)
        {
            return true;
        }
        
        return false;        
    }

    /// <summary>
    /// Runs a program, waits for it to finish and returns its exit code. If starting or waiting
    /// throws, the message is only logged and -1 is returned.
    /// </summary>
    private int system(string exe, string args)
    {
        int exitCode = -1;

        try
        {
            //We will start a process here
            System.Diagnostics.ProcessStartInfo ps = new System.Diagnostics.ProcessStartInfo(exe, args);
            ps.UseShellExecute = false;
            ps.CreateNoWindow = false;
            ps.RedirectStandardOutput = false;
            ps.RedirectStandardError = false;
            System.Diagnostics.Process p = System.Diagnostics.Process.Start(ps);
            p.WaitForExit();
            exitCode = p.ExitCode;
            p.Close();
        }
        catch (Exception e)
        {
            Debug.Log("exception caught in system(" + exe + " " + args + "): " + e.Message);
        }

        return exitCode;
    }

    public void OnApplyNewDate()
    {
        // Months other than 2, 4, 6, 9 and 11 keep 31 days. A day beyond the month's length is
        // pulled back: day 31 in month 4 becomes 30, and day 30 in month 2 of a non-leap year
        // becomes 28.
        int month_days = 31;
        switch (DateEntry.month)
        {
            case 2: 
            {
                if (isLeapYear(DateEntry.year))
                {
                    month_days = 29;
                }
                else
                {
                    month_days = 28;
                }
                break;
            }    
            case 4:
            case 6:
            case 9:
            case 11:
            {
                month_days = 30;
                break;
            }
        }
        if (DateEntry.day > month_days)
        {
            DateEntry.day = month_days;
        }
        
        // 12 AM maps to hour 0, 12 PM stays 12, and other PM hours add 12, so 3 PM becomes 15.
        if (DateEntry.ampm == 0 && DateEntry.hour == 12)
        {
            DateEntry.hour = 0;
        }
        if (DateEntry.ampm == 1 && DateEntry.hour != 12)
        {
            DateEntry.hour += 12;
        }
        
        // Builds the date argument as MMDDhhmm, then the four-digit year, then ".00" for seconds.
        // D2 pads single digits, so month 3 and hour 7 become "03" and "07".
        string args = "/bin/date " +
                      DateEntry.month.ToString("D2") + 
                      DateEntry.day.ToString("D2") + 
                      DateEntry.hour.ToString("D2") + 
                      DateEntry.minute.ToString("D2") + 
                      DateEntry.year.ToString() +
                      ".00";

        int result = system("sudo", args);
        
        // hwclock runs only if setting the date succeeded, and result then holds hwclock's exit
        // code.
        if (result == 0)
        {
            result = system("sudo", "/sbin/hwclock --systohc");
        }
        if (result != 0)
        {
            helpText.text = "Problem occurred while trying to set the date and time";
            return;
        }
        
        Application.Quit();
    }    
    
    public void OnBack()
    {
        AdjustablesManager.instance.GoBack();
    }    
}
