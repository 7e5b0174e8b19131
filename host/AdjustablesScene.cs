/*
 * Builds the Adjustables scene as bare GameObjects: a canvas with the main panel, texts, edit
 * arrows, the switch test screen and the data entry screen, then inactive prefab templates, then a
 * manager object. The two screen scripts, SwitchTestScreen and DataEntryScreen, are added only
 * after the children they look up exist. Every menu is a disabled component on the manager's own
 * object, stored in one of the manager's fields. AdjMenu and SwitchLight at the end build the
 * disabled menus and the blinking switch lights.
 */
using UnityEngine;
using UnityEngine.UI;

// Adjustables: laid out with only what its scripts look up.
public static partial class Scenes
{
    static void Adjustables()
    {
        // The screens first, so that their Start runs before AdjustablesManager hides them.
        GameObject canvas = Obj("AdjustablesCanvas");
        // MainPanel carries only an AudioSource.
        Obj("MainPanel", canvas).AddComponent<AudioSource>();
        Text("HelpText", canvas);
        Text("MessageLeftSide", canvas);
        foreach (string arrow in new[] { "LeftEditArrow", "RightEditArrow" })
        {
            // Each edit arrow is an Image whose object also gets a RectTransform.
            Image(arrow, canvas).gameObject.AddComponent<RectTransform>();
        }

        GameObject switchTest = Obj("SwitchTestScreen", canvas);
        // Each of the five switches gets its own child named Button with a blinking light, so the
        // five lights share one name and differ only by their parent.
        foreach (string sw in new[] { "LeftButton", "RightButton", "SelectButton", "SelectButton2", "StartButton" })
        {
            SwitchLight("Button", Obj(sw, switchTest));
        }
        GameObject trackball = Obj("Trackball", switchTest);
        // Eight direction lights, named Arrow plus the direction, sit under Trackball.
        foreach (string way in new[] { "Up", "UpRight", "Right", "DownRight", "Down", "DownLeft", "Left", "UpLeft" })
        {
            SwitchLight("Arrow" + way, trackball);
        }
        foreach (string way in new[] { "Up", "Down", "Left", "Right" })
        {
            // Each axis readout holds a child text named Cur, starting at 0.
            Text("Cur", Obj("TrackballValue" + way, trackball), "0");
        }
        foreach (string name in new[] { "Coin1", "Coin2", "Bill1", "ServiceTest", "Test" })
        {
            // These five texts start out showing their own names.
            Text(name, switchTest, name);
        }
        // Added last, so the children above already exist when the screen script is added.
        switchTest.AddComponent<SwitchTestScreen>();

        GameObject dataEntry = Obj("DataEntryScreen", canvas);
        for (int i = 1; i <= 5; i++)
        {
            // Five input fields, InputField1 to InputField5, each with its own InputField
            // component.
            Obj("InputField" + i, dataEntry).AddComponent<InputField>();
        }
        for (int i = 1; i <= 3; i++)
        {
            // Three score texts, Score1 to Score3.
            Text("Score" + i, dataEntry);
        }
        dataEntry.AddComponent<DataEntryScreen>();

        // The prefabs: templates under an inactive holder, so that only their copies come alive.
        GameObject prefabs = Obj("Prefabs", (Transform)null, false);
        // Each template object gets a RectTransform besides its UI component, and the button's
        // label is a child named Text.
        Button button = Obj("ButtonPrefab", prefabs).AddComponent<Button>();
        button.gameObject.AddComponent<RectTransform>();
        Text("Text", button.gameObject);
        Text label = Text("LabelPrefab", prefabs);
        label.gameObject.AddComponent<RectTransform>();
        Text divider = Text("DividerPrefab", prefabs, "----------------");
        divider.gameObject.AddComponent<RectTransform>();

        // The manager sits at the root, outside AdjustablesCanvas.
        GameObject managerObj = Obj("AdjustablesManager");
        AdjustablesManager manager = managerObj.AddComponent<AdjustablesManager>();
        manager.buttonPrefab = button;
        manager.labelPrefab = label;
        manager.dividerPrefab = divider;
        // Each menu type is added once to managerObj, and the returned component goes straight
        // into the matching manager field.
        manager.mainMenu = AdjMenu<MenuMain>(managerObj);
        manager.coinAuditsMenu = AdjMenu<MenuCoinAudits>(managerObj);
        manager.coinAdjustMenu = AdjMenu<MenuCoinAdjust>(managerObj);
        manager.gameAdjustMenu = AdjMenu<MenuGameAdjust>(managerObj);
        manager.gameAuditsMenu = AdjMenu<MenuGameAudits>(managerObj);
        manager.clearAuditsMenu = AdjMenu<MenuClearAudits>(managerObj);
        manager.clearAdjustablesMenu = AdjMenu<MenuClearAdjustables>(managerObj);
        manager.clearCreditsMenu = AdjMenu<MenuClearCredits>(managerObj);
        manager.clearScoresMenu = AdjMenu<MenuClearScores>(managerObj);
        manager.diagnosticsMenu = AdjMenu<MenuDiagnostics>(managerObj);
        manager.coinDiagnosticsMenu = AdjMenu<MenuCoinDiagnostics>(managerObj);
        manager.cabinetDiagnostics = AdjMenu<MenuCabinetDiagnostics>(managerObj);
        manager.systemInfoMenu = AdjMenu<MenuSystemInfo>(managerObj);
        manager.editMenu = AdjMenu<MenuEditValue>(managerObj);
        manager.setDateTimeMenu = AdjMenu<MenuSetDateTime>(managerObj);
        manager.gameStatAudits = AdjMenu<MenuGameStatAudits>(managerObj);
        manager.familyGuyStatAudits = AdjMenu<MenuFamilyGuyStatsAudits>(managerObj);
        manager.inGameSettings = AdjMenu<MenuInGameSettings>(managerObj);
        manager.updateSelect = AdjMenu<MenuUpdateSelect>(managerObj);
        manager.updateProcess = AdjMenu<MenuUpdateProcess>(managerObj);
        manager.adultModeConfirm = AdjMenu<MenuAdultConfirm>(managerObj);
        manager.adultModeTimes = AdjMenu<MenuAdultModeTimes>(managerObj);
        manager.threeFrameGameAudits = AdjMenu<Menu3FrameGameAudits>(managerObj);
        manager.ticketAdjustablesMenu = AdjMenu<MenuTicketAdjust>(managerObj);
        manager.ticketTestsMenu = AdjMenu<MenuTicketTests>(managerObj);
        manager.ticketDispenseValuesMenu = AdjMenu<MenuTicketDispenseValues>(managerObj);
        manager.cardTests = AdjMenu<MenuCardTests>(managerObj);
        manager.adjustablesMenu = AdjMenu<MenuAdjustables>(managerObj);
        manager.printerAdjustablesMenu = AdjMenu<MenuPrinterAdjust>(managerObj);
        manager.printerTests = AdjMenu<MenuPrinterTests>(managerObj);
        manager.auditsMenu = AdjMenu<MenuAudits>(managerObj);
        manager.printerAuditsMenu = AdjMenu<MenuPrinterAudits>(managerObj);
        manager.ticketAuditsMenu = AdjMenu<MenuTicketAudits>(managerObj);
    }

    // Menus sleep until AdjustablesManager turns one on.
    static T AdjMenu<T>(GameObject owner) where T : AdjustablesMenu
    {
        // Returns the typed component so the caller can store it.
        T menu = owner.AddComponent<T>();
        menu.enabled = false;
        return menu;
    }

    static void SwitchLight(string name, GameObject parent)
    {
        // An Image named name under parent that blinks between the SwitchOn and SwitchOff sprites,
        // both fetched from Art by name.
        UIBlinkingImage blink = Image(name, parent).gameObject.AddComponent<UIBlinkingImage>();
        blink.spriteOn = Art("SwitchOn");
        blink.spriteOff = Art("SwitchOff");
    }
}
