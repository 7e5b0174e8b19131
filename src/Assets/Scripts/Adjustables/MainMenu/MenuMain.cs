/*
 * Builds the operator main menu. Awake copies the current local time into the shared DateEntry
 * fields and declares the item list. CreateMenu writes the version title and finds the clock
 * label, which Update then rewrites every frame. Most buttons ask AdjustablesManager to load
 * another menu. The two volume rows play looping music through the menu's audio source as a
 * preview, and SelectionChanged stops it once the cursor leaves them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;

public class MenuMain : AdjustablesMenu
{
    /// <summary>
    /// These are the positions of the Game Volume and Attract Volume rows in the menu list: a
    /// label, a divider, five buttons and a divider come before them. Adding or removing items
    /// above those rows means updating both constants.
    /// </summary>
    private const int GameVolButtonIdx = 8;
    private const int AttractVolButtonIdx = 9;
    private Text currentDateText;
    
    protected override void Awake()
    {
        base.Awake();

        // Stores the clock in 12-hour form with a separate ampm flag (0 for AM, 1 for PM), which
        // is the form OnApplyNewDate in the date menu converts back to 24-hour.
        DateEntry.year = DateTime.Now.Year;
        DateEntry.month = DateTime.Now.Month;
        DateEntry.day = DateTime.Now.Day;
        DateEntry.hour = DateTime.Now.Hour;
        DateEntry.minute = DateTime.Now.Minute;

        // Examples: hour 0 becomes 12 with ampm 0, hour 12 stays 12 with ampm 1, and hour 15
        // becomes 3 with ampm 1.
        if (DateEntry.hour >= 12)
        {
            DateEntry.ampm = 1;
            if (DateEntry.hour > 12)
            {
                DateEntry.hour -= 12;
            }
        }
        else
        {
            DateEntry.ampm = 0;
            if (DateEntry.hour == 0)
            {
                DateEntry.hour = 12;
            }
        }
            
        // Home mode gets quieter defaults (10 and 10 instead of 85 and 25) and drops the coin
        // wording, so the help text reads "Menu to adjust Game and Hardware settings".
        ulong defaultVolume = HardwareSettings.IsHomeMode() ? (ulong)10 : (ulong)85;
        ulong defaultAttractVolume = HardwareSettings.IsHomeMode() ? (ulong)10 : (ulong)25;
        string coinsLabel = HardwareSettings.IsHomeMode() ? "" : "Coins, ";

        // Action strings such as "OnAdjustables" must match public method names that CreateMethod
        // can find, so renaming a handler means changing its string here too. Row order also
        // matters to the index constants and to menu[0].
        menu = new List<AdjustablesItem>
        {
            new ItemLabel("Family Guy Bowling v1.0 Main Menu", "Version", "", "",  AdjustablesItem.Type.NONE, ""),
            new ItemDivider(),
            new ItemButton("Operator Adjustables", "AdjustablesButton", "Menu to adjust " + coinsLabel + "Game and Hardware settings", "OnAdjustables",  AdjustablesItem.Type.NONE, ""),
            new ItemButton("Audits", "AuditsButton", "Menu to view all Audits for " + coinsLabel + "Game, etc.", "OnAudits",  AdjustablesItem.Type.NONE, ""),
            new ItemButton("Diagnostics", "DiagButton", "Run system diagnostics", "OnDiagnotics",  AdjustablesItem.Type.NONE, ""),
            new ItemButton("Software Update", "SoftwareUpdateButton", "Update to a new Version of software", "OnSoftwareUpdate",  AdjustablesItem.Type.NONE, ""),
            new ItemButton("System Information", "SysInfoButton", "View System Information", "OnSystemInfo",  AdjustablesItem.Type.NONE, ""),
            new ItemDivider(),
            new ItemButton("Game Volume", "GameVolumeButton", "Adjust game sound volume From 0 to 100", "OnGameVolume",  AdjustablesItem.Type.INT, "Adjustables.volume", 1, 0, 100, defaultVolume),                                
            new ItemButton("Attract Volume", "AttractVolumeButton", "Adjust attract sound volume from 0 to 100", "OnAttractVolume",  AdjustablesItem.Type.INT, "Adjustables.attractVolume", 1, 0, 100, defaultAttractVolume),                                
            new ItemDivider(),
            new ItemLabel("", "CurrentDate", "",  "",  AdjustablesItem.Type.NONE, ""),
            new ItemButton("Set Date", "SetDateButton", "Set New Date and Time", "OnSetDate",  AdjustablesItem.Type.NONE, ""),
            new ItemDivider(),
            new ItemButton("Exit", "ExitButton", "Exit to Attract Mode", "OnExit",  AdjustablesItem.Type.NONE, "")
        };
    }

    protected override void Update()
    {
        base.Update();
        // The label is null until CreateMenu has found it, so frames before that skip the refresh.
        if (currentDateText != null)
        {
            currentDateText.text = DateTime.Now.ToString("ddd, MMM d, yyyy h:mm:ss tt");                
        }
    }

    protected override void SelectionChanged(int currSelection)
    {
        base.SelectionChanged(currSelection);
        
        // If leaving volume buttons, set volume and stop any music that is playing
        if (GetPreviousSelection() == GameVolButtonIdx || GetPreviousSelection() == AttractVolButtonIdx)
        {
            AudioSource audioSource = GetAudioSource();
            if (audioSource != null)
            {
                if (audioSource.isPlaying)
                {
                    audioSource.Stop();                
                    AudioListener.volume = Adjustables.volume / 100f;
                }
            }
        }
    }

    public override void CreateMenu()
    {
        base.CreateMenu();
        VersionManager versionManager = GameObject.Find("AppManager").GetComponent<VersionManager>();
        menu[0].SetText("Family Guy Bowling " + versionManager.GetVersionNumberWithLabel() + " Main Menu");
        // "CurrentDate" is the object name of the empty label item declared in Awake; Update fills
        // it with the running clock.
        GameObject go = GameObject.Find("CurrentDate");
        currentDateText = go.GetComponent<Text>();
    }

    public override System.Reflection.MethodInfo CreateMethod(string memberName)
	{
		// Type.GetMethod by name finds only public methods, so every handler named in the menu
		// list must stay public; an unknown name gives null.
		return typeof(MenuMain).GetMethod(memberName);
    }

    // Item Functions

    public void OnAdjustables()
    {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.ADJUSTABLES);        
    }
    
    public void OnAudits()
    {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.AUDITS);        
    }

    public void OnDiagnotics()
    {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.DIAGNOSTICS);
    }

    /// <summary>
    /// Starts the theme looping only if nothing is already playing, so repeated presses don't
    /// restart it. It then sets the global listener volume from the stored percentage: 85 becomes
    /// 0.85.
    /// </summary>
    public void OnGameVolume()
    {
        AudioSource audioSource = GetAudioSource();
        if (!audioSource.isPlaying)
        {
            AudioClip ac = (AudioClip)(Resources.Load("Audio/Music/FGB_Theme1"));
            audioSource.clip = ac;
            audioSource.loop = true;
            audioSource.volume = MusicManager.DefaultMusicVolume;
            audioSource.Play();
        }
        AudioListener.volume = Adjustables.volume / 100f;

    }    
    
    public void OnAttractVolume()
    {
        AudioSource audioSource = GetAudioSource();
        if (!audioSource.isPlaying)
        {
            AudioClip ac = (AudioClip)(Resources.Load("Audio/Music/FGB_Theme1"));
            audioSource.clip = ac;
            audioSource.loop = true;
            audioSource.volume = MusicManager.DefaultMusicVolume;
            audioSource.Play();
        }
        // This is the same preview as OnGameVolume but scaled by the attract setting, so 25 gives
        // 0.25.
        AudioListener.volume = Adjustables.attractVolume / 100f;
    }    
    
    public void OnSoftwareUpdate()
    {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.UPDATE_SELECT);
    }
    
    public void OnSystemInfo()
    {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.SYSTEM_INFO);
    }
    
    public void OnSetDate()
    {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.SET_DATE_TIME);
    }

    public void OnDataEntryScreen()
    {
        AdjustablesManager.instance.RunDataEntryScreen();
    }    
    
    public void OnExit()
    {
        ClipManager cm = GameObject.Find("ClipManager").GetComponent<ClipManager>();
        cm.Reset();
        SceneManager.LoadScene("Attract");
    }    
}
