using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Singleton that owns the adjustables menu stack. It holds one current menu, a history list used
/// by GoBack, and two overlay screens (switch test and data entry). Each overlay pauses the current
/// menu while it is shown.
/// </summary>
public class AdjustablesManager : MonoBehaviour
{
    // buttonPrefab: For creating a button element in the menu.
    // labelPrefab: For creating small lines of label text with no background
    // dividerPrefab: For creating a divider line
    //
    // mainMenu: The main adjustables menu.
    // coinAdjustMenu: The coin adjustment menu, for setting coin costs.
    // gameAdjustMenu: The game adjustment menu, for other game options.
    // coinAuditsMenu: The coin audits menu, for tracking coins.
    // gameAuditsMenu: The game audits menu, for tracking game events.
    // clearAuditsMenu: The clear audits menu, for clearing audit data.
    // clearAdjustablesMenu: The clear adjustables menu, for clearing adjustment data.
    // diagnosticsMenu: The diagnostics menu, for diagnosing issues with the machine.
    // coinDiagnosticsMenu: The coin diagnostics menu, containing tests and output for checking the coin chutes.
    // cabinetDiagnostics: The cabinet diagnostics menu, containing tests and output for checking the cabinet.
    // systemInfoMenu: The system info menu, containing soft and hardware information.
    // editMenu: The edit adjustment menu for editing numerical values of certain adjustments.

    public enum Menus
    {
        MAIN_MENU,
        COIN_ADJUST,
        GAME_ADJUST,
        COIN_AUDITS,
        GAME_AUDITS,
        GAME_STATS_AUDITS,
        GAME_FAMILY_GUY_STATS_AUDITS,
        THREE_FRAME_GAME_AUDITS,
        CLEAR_AUDITS,
        CLEAR_ADJUSTABLES,
        CLEAR_CREDITS,
        CLEAR_SCORES,
        DIAGNOSTICS,
        COIN_DIAGNOSTICS,
        CABINET_DIAGNOSTICS,
        SYSTEM_INFO,
        SET_DATE_TIME,
        EDIT_MENU,
        IN_GAME_SETTINGS,
        UPDATE_SELECT,
        UPDATE_PROCESS,
        ADULT_MODE_CONFIRM,
        ADULT_MODE_TIMES,
        TICKET_ADJUST,
        TICKET_AUDITS,
        TICKET_TESTS,
        TICKET_DISPENSE_VALUES,
        CARD_TESTS,
        ADJUSTABLES,
        AUDITS,
        PRINTER_ADJUST,
        PRINTER_AUDITS,
        PRINTER_TESTS,
    }

    // Prefab buttons for various UI elements b/c trying to get them from the scene using
    // the Button prefabs in Assets/Layouts/Prefab doesn't work.
    public Button buttonPrefab;
    public Text labelPrefab;
    public Text dividerPrefab;

    // Menus
    public AdjustablesMenu mainMenu;

    public AdjustablesMenu coinAuditsMenu;
    public AdjustablesMenu coinAdjustMenu;
    public AdjustablesMenu gameAdjustMenu;
    public AdjustablesMenu gameAuditsMenu;
    public AdjustablesMenu clearAuditsMenu;
    public AdjustablesMenu clearAdjustablesMenu;
    public AdjustablesMenu clearCreditsMenu;
    public AdjustablesMenu clearScoresMenu;
    public AdjustablesMenu diagnosticsMenu;
    public AdjustablesMenu coinDiagnosticsMenu;
    public AdjustablesMenu cabinetDiagnostics;
    public AdjustablesMenu systemInfoMenu;
    public AdjustablesMenu editMenu;
    public AdjustablesMenu setDateTimeMenu;
    public AdjustablesMenu gameStatAudits;
    public AdjustablesMenu familyGuyStatAudits;
    public AdjustablesMenu inGameSettings;
    public AdjustablesMenu updateSelect;
    public AdjustablesMenu updateProcess;
    public AdjustablesMenu adultModeConfirm;
    public AdjustablesMenu adultModeTimes;
    public AdjustablesMenu threeFrameGameAudits;
    public AdjustablesMenu ticketAdjustablesMenu;
    public AdjustablesMenu ticketTestsMenu;
    public AdjustablesMenu ticketDispenseValuesMenu;
    public AdjustablesMenu cardTests;

    public AdjustablesMenu adjustablesMenu;
    public AdjustablesMenu printerAdjustablesMenu;
    public AdjustablesMenu printerTests;

    public AdjustablesMenu auditsMenu;
    public AdjustablesMenu printerAuditsMenu;
    public AdjustablesMenu ticketAuditsMenu;

    // a map linking menu enum to instance
    private Dictionary<Menus, AdjustablesMenu> menus;
    private AdjustablesMenu currentMenu;
    private List<AdjustablesMenu> previousMenus;

    private SwitchTestScreen switchTestScreen;
    private bool switchTestActive;

    private DataEntryScreen dataEntryScreen;
    private bool dataEntryScreenActive;

    // singleton pattern
    private static AdjustablesManager adjustablesManager;
    /// <summary>
    /// Finds the scene instance on first access and runs Init on it once. If none exists it logs an
    /// error and returns null. Init is not rerun while the cached reference is alive.
    /// </summary>
    public static AdjustablesManager instance
    {
        get
        {
            if (!adjustablesManager)
            {
                // Because this object will be destroyed anytime we load a scene that doesn't have it in the 
                // hierarchy, it's okay to use FindObjectOfType.  If it cannot find an instance, that's because this
                // class is in a scene where it doesn't exist, OR we don't have it in the hierarchy of the initilization scene.
                // Either way, it's a good diagnostic to let me know if I've forgotten to add it to the hierarychy.
                adjustablesManager = FindObjectOfType(typeof(AdjustablesManager)) as AdjustablesManager;

                if (!adjustablesManager)
                {
                    Debug.LogError("There needs to be one active AdjustablesManger script on a GameObject in your scene.");
                }
                else
                {
                    // Init only runs through this getter. LoadMenu, GoBack and the overlay methods
                    // rely on what it sets up, so the instance property must be read before they
                    // are called.
                    adjustablesManager.Init();
                }
            }
            return adjustablesManager;
        }
    }


    void Init()
    {
        // create the dictionary of menus
        menus = new Dictionary<Menus, AdjustablesMenu>();
        // Dictionary.Add throws on a duplicate key, so each Menus value can appear only once. A
        // new Menus value needs an entry here, or SetNewMenu will switch to a null menu.
        menus.Add(Menus.MAIN_MENU, mainMenu);
        menus.Add(Menus.COIN_ADJUST, coinAdjustMenu);
        menus.Add(Menus.COIN_AUDITS, coinAuditsMenu);
        menus.Add(Menus.GAME_AUDITS, gameAuditsMenu);
        menus.Add(Menus.GAME_ADJUST, gameAdjustMenu);
        menus.Add(Menus.CLEAR_AUDITS, clearAuditsMenu);
        menus.Add(Menus.CLEAR_ADJUSTABLES, clearAdjustablesMenu);
        menus.Add(Menus.CLEAR_CREDITS, clearCreditsMenu);
        menus.Add(Menus.CLEAR_SCORES, clearScoresMenu);
        menus.Add(Menus.DIAGNOSTICS, diagnosticsMenu);
        menus.Add(Menus.COIN_DIAGNOSTICS, coinDiagnosticsMenu);
        menus.Add(Menus.CABINET_DIAGNOSTICS, cabinetDiagnostics);
        menus.Add(Menus.SYSTEM_INFO, systemInfoMenu);
        menus.Add(Menus.EDIT_MENU, editMenu);
        menus.Add(Menus.SET_DATE_TIME, setDateTimeMenu);
        menus.Add(Menus.GAME_STATS_AUDITS, gameStatAudits);
        menus.Add(Menus.GAME_FAMILY_GUY_STATS_AUDITS, familyGuyStatAudits);
        menus.Add(Menus.IN_GAME_SETTINGS, inGameSettings);
        menus.Add(Menus.UPDATE_SELECT, updateSelect);
        menus.Add(Menus.UPDATE_PROCESS, updateProcess);
        menus.Add(Menus.ADULT_MODE_CONFIRM, adultModeConfirm);
        menus.Add(Menus.ADULT_MODE_TIMES, adultModeTimes);
        menus.Add(Menus.THREE_FRAME_GAME_AUDITS, threeFrameGameAudits);
        menus.Add(Menus.TICKET_ADJUST, ticketAdjustablesMenu);
        menus.Add(Menus.TICKET_AUDITS, ticketAuditsMenu);
        menus.Add(Menus.TICKET_TESTS, ticketTestsMenu);
        menus.Add(Menus.TICKET_DISPENSE_VALUES, ticketDispenseValuesMenu);
        menus.Add(Menus.CARD_TESTS, cardTests);
        menus.Add(Menus.ADJUSTABLES, adjustablesMenu);
        menus.Add(Menus.PRINTER_ADJUST, printerAdjustablesMenu);
        menus.Add(Menus.PRINTER_AUDITS, printerAuditsMenu);
        menus.Add(Menus.PRINTER_TESTS, printerTests);
        menus.Add(Menus.AUDITS, auditsMenu);

        // The overlay screens are found by name under AdjustablesCanvas and hidden at startup. A
        // renamed object makes Find return null, and Init throws.
        GameObject panel = GameObject.Find("AdjustablesCanvas");
        switchTestScreen = panel.transform.Find("SwitchTestScreen").GetComponent<SwitchTestScreen>();
        switchTestScreen.gameObject.SetActive(false);
        switchTestActive = false;

        dataEntryScreen = panel.transform.Find("DataEntryScreen").GetComponent<DataEntryScreen>();
        dataEntryScreen.gameObject.SetActive(false);
        dataEntryScreenActive = false;
    }

    void Start()
    {
        // The main menu is the root and is not pushed onto the history, so GoBack does nothing on
        // it.
        currentMenu = mainMenu;
        currentMenu.CreateMenu();
        currentMenu.enabled = true;

        previousMenus = new List<AdjustablesMenu>();
    }

    void Update()
    {
        // Each overlay ends by clearing its own active flag, for example on LEFT+RIGHT in the data
        // entry screen. This polling then hides the overlay and unpauses the menu. The switch test
        // is checked first, so only one overlay is handled per frame.
        if (switchTestActive)
        {
            if (!switchTestScreen.IsActive())
            {
                ExitSwitchTest();
            }
        }
        else if (dataEntryScreenActive)
        {
            if (!dataEntryScreen.IsActive())
            {
                ExitDataEntryScreen();
            }
        }
    }

    /// <summary>
    /// Each call pushes the current menu onto the history. Every LoadMenu is therefore undone by
    /// exactly one GoBack.
    /// </summary>
    public void LoadMenu(AdjustablesManager.Menus newMenu)
    {
        SetNewMenu(newMenu);

        currentMenu.CreateMenu();
        currentMenu.enabled = true;
    }

    /// <summary>
    /// The edit menu is built with CreateEditMenu instead of CreateMenu. The value range and
    /// default are passed through unchanged.
    /// </summary>
    public void LoadEditMenu(string header, AdjustablesItem.Type subType, string valueName,
            ulong skip, ulong min, ulong max, ulong def)
    {
        SetNewMenu(Menus.EDIT_MENU);

        currentMenu.CreateEditMenu(header, subType, valueName, skip, min, max, def);
        currentMenu.enabled = true;
    }

    /// <summary>
    /// Pops the most recent menu and rebuilds it from scratch. The selection goes to its Back or
    /// Exit item if it has one. This does nothing when the history is empty.
    /// </summary>
    public void GoBack()
    {
        if (previousMenus.Count > 0)
        {
            currentMenu.DestroyMenu();
            currentMenu.enabled = false;
            AdjustablesMenu previousMenu = previousMenus[previousMenus.Count - 1];
            previousMenu.enabled = true;
            currentMenu = previousMenu;
            previousMenus.Remove(currentMenu);

            currentMenu.CreateMenu();
            currentMenu.enabled = true;
            currentMenu.SetBackButtonCurrent();
        }
    }

    /// <summary>
    /// Pausing stops the menu from acting on controller input while the overlay reads it.
    /// ExitSwitchTest undoes these steps.
    /// </summary>
    public void RunSwitchTest()
    {
        currentMenu.Pause();
        switchTestScreen.Activate();
        switchTestActive = true;
    }

    public void ExitSwitchTest()
    {
        switchTestScreen.DeActivate();
        currentMenu.UnPause();
        switchTestActive = false;
    }

    public void RunDataEntryScreen()
    {
        currentMenu.Pause();
        dataEntryScreen.Activate();
        dataEntryScreenActive = true;
    }

    public void ExitDataEntryScreen()
    {
        dataEntryScreen.DeActivate();
        currentMenu.UnPause();
        dataEntryScreenActive = false;
    }

    /// <summary>
    /// TryGetValue leaves nextMenu null for an unmapped value. Every Menus value is mapped in Init.
    /// </summary>
    private void SetNewMenu(Menus newMenu)
    {
        AdjustablesMenu nextMenu;
        menus.TryGetValue(newMenu, out nextMenu);

        currentMenu.DestroyMenu();
        currentMenu.enabled = false;

        // The old menu is destroyed before it is pushed. GoBack recreates it with CreateMenu, so
        // its previous selection is not kept.
        previousMenus.Add(currentMenu);
        currentMenu = nextMenu;
    }
}
