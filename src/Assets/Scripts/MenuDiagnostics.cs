/*
 * Builds the top-level diagnostics menu and routes its buttons to a switch test, sub-menus, debug
 * overlays, an audio check and quitting. Each ItemButton names its handler as a string, and
 * CreateMethod resolves that string by reflection on this class. Several handlers ask
 * AdjustablesManager.instance to load a sub-menu from its Menus enum, while others act directly on
 * Unity objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;

public class MenuDiagnostics : AdjustablesMenu
{
    public MenuDiagnostics()
        : base()
    {

    }

    protected override void Awake()
    {
        base.Awake();

        // Home mode keeps the switch, cabinet and audio tests and Reboot. It drops the meter,
        // ticket, card and printer tests and both overlay toggles.
        if (HardwareSettings.IsHomeMode())
        {
            menu = new List<AdjustablesItem> {
                new ItemLabel("Diagnostics", "Title"),
                new ItemDivider(),
                new ItemButton("Switch Tests", "SwitchTestButton", "Go to the Switch Test screen to test all inputs.", "OnSwitchTest"),
                new ItemButton("Cabinet Tests", "CabinetTestButton", "Go to the menu to test cabinet hardware", "OnCabinetTest"),
                new ItemButton("Audio Test", "AudioTestButton", "Test the system audio. Plays an audio clip", "OnAudioTest"),
                new ItemDivider(),
                new ItemButton("Reboot Game", "RebootButton", "Reboot the System", "OnReboot"),
                new ItemDivider(),
                new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
            };
        }
        else
        {
            // Show FPS and Show Memory are Type.BOOL items tied by name to Adjustables.showFPS and
            // Adjustables.showFPS2, the same fields their handlers read later.
            menu = new List<AdjustablesItem> {
                new ItemLabel("Diagnostics", "Title"),
                new ItemDivider(),
                new ItemButton("Switch Tests", "SwitchTestButton", "Go to the Switch Test screen to test all inputs.", "OnSwitchTest"),
                new ItemButton("Meter Tests", "MeterTestButton", "Go to the menu to test coin and ticket meters", "OnCoinTest"),
                new ItemButton("Cabinet Tests", "CabinetTestButton", "Go to the menu to test cabinet hardware", "OnCabinetTest"),
                new ItemButton("Ticket Tests", "TicketTestButton", "Test the ticket spitters.", "OnTicketTest"),
                new ItemButton("Card Tests", "CardTestButton", "Test the card spitter.", "OnCardTest"),
                new ItemButton("Printer Tests", "PrinterTestButton", "Test the printer.", "OnPrinterTest"),
                new ItemButton("Audio Test", "AudioTestButton", "Test the system audio. Plays an audio clip", "OnAudioTest"),
                new ItemDivider(),
                new ItemButton("Reboot Game", "RebootButton", "Reboot the System", "OnReboot"),
                new ItemButton("Show FPS", "ShowFPSButton", "Turn On/Off the Frame Per Second display", "OnShowFPS", AdjustablesItem.Type.BOOL, "Adjustables.showFPS", 1, 0, 1, 0),
                new ItemButton("Show Memory", "ShowMemoryButton", "Turn On/Off the memory display", "OnShowMemory", AdjustablesItem.Type.BOOL, "Adjustables.showFPS2", 1, 0, 1, 0),
                new ItemDivider(),
                new ItemButton("Back", "BackButton", "Go Back to Previous Menu", "OnBack"),
            };
        }
    }

    /// <summary>
    /// Only public methods of MenuDiagnostics are found, by exact name, and null comes back when
    /// nothing matches.
    /// </summary>
    public override MethodInfo CreateMethod(string memberName)
    {
        return typeof(MenuDiagnostics).GetMethod(memberName);
    }

    public void OnSwitchTest()
    {
        AdjustablesManager.instance.RunSwitchTest();
    }

    /// <summary>
    /// Opens the coin and ticket meter menu. It is reachable only outside home mode, since only
    /// that list has the Meter Tests item.
    /// </summary>
    public void OnCoinTest()
    {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.COIN_DIAGNOSTICS);
    }

    /// <summary>
    /// Reuses an AudioSource already on this object and adds one only when none exists, so repeated
    /// presses do not stack components. The clip is loaded from a Resources path on each press and
    /// played once at volume scale 1.
    /// </summary>
    public void OnAudioTest() {
        AudioSource audioSource = GetComponent<AudioSource>();
        if (audioSource == null) {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
        AudioClip testSound = (AudioClip)Resources.Load("Audio/Music/FGB_Spare01");
        audioSource.PlayOneShot(testSound, 1);
    }

    public void OnTicketTest()
    {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.TICKET_TESTS);
    }

    /// <summary>
    /// Reboot is done by quitting the application. Application.Quit is ignored when running inside
    /// the Unity editor.
    /// </summary>
    public void OnReboot()
    {
        Application.Quit();
    }

    public void OnShutDown()
    {
 		Application.Quit();
    }


    /// <summary>
    /// DebugCanvas is found by name on each press. The current Adjustables.showFPS value, the field
    /// the Show FPS item is tied to, is passed to ToggleFPS.
    /// </summary>
    public void OnShowFPS()
    {
        DebugManager debugManager = GameObject.Find("DebugCanvas").GetComponent<DebugManager>();
        debugManager.ToggleFPS(Adjustables.showFPS);
    }

    /// <summary>
    /// Works like OnShowFPS but reads Adjustables.showFPS2, the field named in the Show Memory
    /// item, and passes it to ToggleMem.
    /// </summary>
    public void OnShowMemory()
    {
        DebugManager debugManager = GameObject.Find("DebugCanvas").GetComponent<DebugManager>();
        debugManager.ToggleMem(Adjustables.showFPS2);
    }

    public void OnCabinetTest()
    {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.CABINET_DIAGNOSTICS);
    }

    public void OnCardTest() {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.CARD_TESTS);
    }

    public void OnPrinterTest() {
        AdjustablesManager.instance.LoadMenu(AdjustablesManager.Menus.PRINTER_TESTS);
    }

    public void OnBack()
    {
        AdjustablesManager.instance.GoBack();
    }

}
