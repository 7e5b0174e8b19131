using UnityEngine;
using UnityEngine.UI;

// Adjustables: laid out with only what its scripts look up.
public static partial class Scenes
{
    static void Adjustables()
    {
        // The screens first, so that their Start runs before AdjustablesManager hides them.
        GameObject canvas = Obj("AdjustablesCanvas");
        Obj("MainPanel", canvas).AddComponent<AudioSource>();
        Text("HelpText", canvas);
        Text("MessageLeftSide", canvas);
        foreach (string arrow in new[] { "LeftEditArrow", "RightEditArrow" })
        {
            Image(arrow, canvas).gameObject.AddComponent<RectTransform>();
        }

        GameObject switchTest = Obj("SwitchTestScreen", canvas);
        foreach (string sw in new[] { "LeftButton", "RightButton", "SelectButton", "SelectButton2", "StartButton" })
        {
            SwitchLight("Button", Obj(sw, switchTest));
        }
        GameObject trackball = Obj("Trackball", switchTest);
        foreach (string way in new[] { "Up", "UpRight", "Right", "DownRight", "Down", "DownLeft", "Left", "UpLeft" })
        {
            SwitchLight("Arrow" + way, trackball);
        }
        foreach (string way in new[] { "Up", "Down", "Left", "Right" })
        {
            Text("Cur", Obj("TrackballValue" + way, trackball), "0");
        }
        foreach (string name in new[] { "Coin1", "Coin2", "Bill1", "ServiceTest", "Test" })
        {
            Text(name, switchTest, name);
        }
        switchTest.AddComponent<SwitchTestScreen>();

        GameObject dataEntry = Obj("DataEntryScreen", canvas);
        for (int i = 1; i <= 5; i++)
        {
            Obj("InputField" + i, dataEntry).AddComponent<InputField>();
        }
        for (int i = 1; i <= 3; i++)
        {
            Text("Score" + i, dataEntry);
        }
        dataEntry.AddComponent<DataEntryScreen>();

        // The prefabs: templates under an inactive holder, so that only their copies come alive.
        GameObject prefabs = Obj("Prefabs", (Transform)null, false);
        Button button = Obj("ButtonPrefab", prefabs).AddComponent<Button>();
        button.gameObject.AddComponent<RectTransform>();
        Text("Text", button.gameObject);
        Text label = Text("LabelPrefab", prefabs);
        label.gameObject.AddComponent<RectTransform>();
        Text divider = Text("DividerPrefab", prefabs, "----------------");
        divider.gameObject.AddComponent<RectTransform>();

        GameObject managerObj = Obj("AdjustablesManager");
        AdjustablesManager m = managerObj.AddComponent<AdjustablesManager>();
        m.buttonPrefab = button;
        m.labelPrefab = label;
        m.dividerPrefab = divider;
        m.mainMenu = AdjMenu<MenuMain>(managerObj);
        m.coinAuditsMenu = AdjMenu<MenuCoinAudits>(managerObj);
        m.coinAdjustMenu = AdjMenu<MenuCoinAdjust>(managerObj);
        m.gameAdjustMenu = AdjMenu<MenuGameAdjust>(managerObj);
        m.gameAuditsMenu = AdjMenu<MenuGameAudits>(managerObj);
        m.clearAuditsMenu = AdjMenu<MenuClearAudits>(managerObj);
        m.clearAdjustablesMenu = AdjMenu<MenuClearAdjustables>(managerObj);
        m.clearCreditsMenu = AdjMenu<MenuClearCredits>(managerObj);
        m.clearScoresMenu = AdjMenu<MenuClearScores>(managerObj);
        m.diagnosticsMenu = AdjMenu<MenuDiagnostics>(managerObj);
        m.coinDiagnosticsMenu = AdjMenu<MenuCoinDiagnostics>(managerObj);
        m.cabinetDiagnostics = AdjMenu<MenuCabinetDiagnostics>(managerObj);
        m.systemInfoMenu = AdjMenu<MenuSystemInfo>(managerObj);
        m.editMenu = AdjMenu<MenuEditValue>(managerObj);
        m.setDateTimeMenu = AdjMenu<MenuSetDateTime>(managerObj);
        m.gameStatAudits = AdjMenu<MenuGameStatAudits>(managerObj);
        m.familyGuyStatAudits = AdjMenu<MenuFamilyGuyStatsAudits>(managerObj);
        m.inGameSettings = AdjMenu<MenuInGameSettings>(managerObj);
        m.updateSelect = AdjMenu<MenuUpdateSelect>(managerObj);
        m.updateProcess = AdjMenu<MenuUpdateProcess>(managerObj);
        m.adultModeConfirm = AdjMenu<MenuAdultConfirm>(managerObj);
        m.adultModeTimes = AdjMenu<MenuAdultModeTimes>(managerObj);
        m.threeFrameGameAudits = AdjMenu<Menu3FrameGameAudits>(managerObj);
        m.ticketAdjustablesMenu = AdjMenu<MenuTicketAdjust>(managerObj);
        m.ticketTestsMenu = AdjMenu<MenuTicketTests>(managerObj);
        m.ticketDispenseValuesMenu = AdjMenu<MenuTicketDispenseValues>(managerObj);
        m.cardTests = AdjMenu<MenuCardTests>(managerObj);
        m.adjustablesMenu = AdjMenu<MenuAdjustables>(managerObj);
        m.printerAdjustablesMenu = AdjMenu<MenuPrinterAdjust>(managerObj);
        m.printerTests = AdjMenu<MenuPrinterTests>(managerObj);
        m.auditsMenu = AdjMenu<MenuAudits>(managerObj);
        m.printerAuditsMenu = AdjMenu<MenuPrinterAudits>(managerObj);
        m.ticketAuditsMenu = AdjMenu<MenuTicketAudits>(managerObj);
    }

    // Menus sleep until AdjustablesManager turns one on.
    static T AdjMenu<T>(GameObject owner) where T : AdjustablesMenu
    {
        T menu = owner.AddComponent<T>();
        menu.enabled = false;
        return menu;
    }

    static void SwitchLight(string name, GameObject parent)
    {
        UIBlinkingImage blink = Image(name, parent).gameObject.AddComponent<UIBlinkingImage>();
        blink.spriteOn = Art("SwitchOn");
        blink.spriteOff = Art("SwitchOff");
    }
}
