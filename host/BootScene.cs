/*
 * Builds the Boot scene. AppManager carries the cabinet, money, ticket, printer, settings and
 * version managers, plus a ResourceManager filled with per-character art. The scene also holds the
 * InputManager with its two devices, the VeltaVoIO, music, clip and AIPlayer objects, a debug
 * canvas, and the loading canvas with its ticket, points and printer indicators. Children and
 * devices are created before the components that look them up.
 */
using UnityEngine;
using UnityEngine.UI;

// Boot: what lives for the whole run.
public static partial class Scenes
{
    static void Boot()
    {
        GameObject app = Obj("AppManager");
        app.AddComponent<AppManager>();
        app.AddComponent<CoinManager>();
        app.AddComponent<TicketManager>();
        app.AddComponent<CabinetManager>();
        app.AddComponent<CardSpitterManager>();
        app.AddComponent<PrinterManager>();
        app.AddComponent<HardwareSettings>();
        app.AddComponent<VersionManager>();
        ResourceManager resources = app.AddComponent<ResourceManager>();
        // Every art array is built from the same characters array, so index i refers to the same
        // character in each of them. For a name N, the entries are Portrait_N, Name_N, FullName_N
        // and so on.
        string[] characters = BowlerData.characterNames.ToArray();
        resources.portraits = Art("Portrait_{0}", characters);
        resources.names = Art("Name_{0}", characters);
        resources.fullNames = Art("FullName_{0}", characters);
        resources.nextUpNames = Art("NextUp_{0}", characters);
        resources.nakedImage = Art("Naked_{0}", characters);
        resources.icon = Art("Icon_{0}", characters);
        resources.photos = Art("Photo_{0}", characters);

        GameObject input = Obj("InputManager");
        // The devices first: the InputManager reads the switches in the frame they close (Bowling clears them in LateUpdate).
        IOMouseDevice mouse = input.AddComponent<IOMouseDevice>();
        IOBoardDevice board = input.AddComponent<IOBoardDevice>();
        InputManager inputManager = input.AddComponent<InputManager>();
        // The two devices are handed to InputManager through its inspector fields, not found by a
        // lookup.
        inputManager.ioMouse = mouse;
        inputManager.ioBoard = board;

        Obj("VeltaVoIO").AddComponent<VeltaVoIO>();
        GameObject music = Obj("MusicManager");
        // The music object carries its own AudioSource, added ahead of AudioPlayer and
        // MusicManager.
        music.AddComponent<AudioSource>();
        music.AddComponent<AudioPlayer>();
        music.AddComponent<MusicManager>();
        Obj("ClipManager").AddComponent<ClipManager>();
        Obj("StartScene").AddComponent<AIPlayer>();

        GameObject debugCanvas = Obj("DebugCanvas");
        // FPS, three memory lines and a Backdrop are in place before DebugManager is added.
        Text("FPS", debugCanvas);
        Text("Memory1", debugCanvas);
        Text("Memory2", debugCanvas);
        Text("Memory3", debugCanvas);
        Obj("Backdrop", debugCanvas);
        debugCanvas.AddComponent<DebugManager>();

        GameObject loading = Obj("LoadingScreenCanvas");
        GameObject loadingScreen = Obj("LoadingScreen", loading);
        Obj("Dot1", loadingScreen);
        Obj("Dot2", loadingScreen);
        Obj("Dot3", loadingScreen);
        loadingScreen.AddComponent<LoadingScreen>();
        // Two objects, TicketsDue and PointsDue, are built the same way, each with an Amount text
        // and its own TicketsDue component.
        foreach (string due in new[] { "TicketsDue", "PointsDue" })
        {
            GameObject dueObj = Obj(due, loading);
            Text("Amount", dueObj);
            dueObj.AddComponent<TicketsDue>();
        }
        GameObject printer = Obj("PrinterStatus", loading);
        printer.AddComponent<Image>();
        printer.AddComponent<UIBlinkingImage>();
        // PrinterStatus is added after the Image and UIBlinkingImage on the same object, and gets
        // the sprites for the empty and low paper states.
        PrinterStatus printerStatus = printer.AddComponent<PrinterStatus>();
        printerStatus.printerEmpty = Art("PrinterEmpty");
        printerStatus.printerLow = Art("PrinterLow");
    }
}
