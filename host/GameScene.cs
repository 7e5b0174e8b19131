/*
 * Lays out the Game scene as bare GameObjects carrying the components, colliders, audio sources
 * and named animation clips that the game's scripts expect. It builds a manager object, the lane's
 * collision boxes and triggers, a rack of ten pins made of compound colliders, the ball, the
 * bowler characters, the pin machinery, cameras, replay, the HUD helpers, the full-screen canvases
 * and the screen graphics. The lane runs along z toward the pins, with the lane floor's top at y
 * 0. The helpers below Game build timed animation clips, boxes from corner coordinates, friction
 * materials, scoreboard rows and fading helper panels, and Game calls them throughout.
 */
using UnityEngine;
using UnityEngine.UI;

// Game: laid out with only what its scripts look up. Sizes are in metres: the foul line at z -7.55, the head pin
// at z 10.8 (Lane), pins 0.305 apart, the lane 1.06 wide between its gutters.
public static partial class Scenes
{
    /// <summary>
    /// Names of the eight collider parts of each pin, paired by index with the heights and radii
    /// arrays inside Game; indices 5 and 7 become capsules and the rest spheres.
    /// </summary>
    static readonly string[] PinColliders = { "SphereTop", "SphereTop2", "SphereTop3", "Sphere1", "Sphere2", "PinMiddle0", "pin_base", "Cylinder" };
    /// <summary>
    /// PinX counts half pin spacings across the lane, and PinRow counts rows back from the head
    /// pin; Game scales them by 0.1524 and 0.264.
    /// </summary>
    static readonly float[] PinX = { 0f, -1f, 1f, -2f, 0f, 2f, -3f, -1f, 1f, 3f };
    static readonly int[] PinRow = { 0, 1, 1, 2, 2, 2, 3, 3, 3, 3 };

    static void Game()
    {
        // The game-wide manager components and one AudioSource all share this one object.
        GameObject manager = Obj("GameManager");
        manager.AddComponent<Bowling>();
        manager.AddComponent<UIManager>();
        manager.AddComponent<TimeManager>();
        manager.AddComponent<HelperManager>();
        manager.AddComponent<BowlerReactionManager>();
        manager.AddComponent<CameraManager>();
        manager.AddComponent<AmbientManager>();
        manager.AddComponent<CallOutManager>();
        manager.AddComponent<AudioSource>();
        GameObject announcer = Obj("Announcer");
        announcer.AddComponent<AudioSource>();
        announcer.AddComponent<Announcer>();

        // The lane: floor, gutters (a trigger low in the trough, its floor and outer wall), the pit behind the pins (a
        // trigger over its floor) and the walls of its box.
        GameObject lane = Obj("lane_01");
        lane.AddComponent<AudioSource>();
        lane.AddComponent<Lane>();
        // God and Bruce each get a 3-second Cheer clip plus one clip of their own, all on one
        // Animation.
        Clips(Obj("God", lane), 3f, "Cheer", "BeerPour");
        Clips(Obj("Bruce", lane), 3f, "Cheer", "BruceIdle");
        Obj("PinBall", lane).AddComponent<AudioSource>();
        // The lane's own friction comes from the ball's material (Ball.Update sets it from the oil).
        Box(lane, "lane_floor", -0.53f, -0.2f, -14f, 0.53f, 0f, 11.9f).material = Material("Lane", 0f);
        // One gutter material is shared by the floor and outer wall of both gutters.
        PhysicMaterial slick = Material("Gutter", 0f);
        // Side -1 builds the left gutter and pin box wall and side 1 the right, by mirroring x;
        // Box takes the absolute width, so the reversed x order on the left still gives a positive
        // size.
        foreach (float side in new[] { -1f, 1f })
        {
            GameObject gutter = Obj(side < 0 ? "left_gutter_collider" : "right_gutter_collider", lane);
            // On the left this gives a trigger centred at (-0.655, -0.11, 2.175) with size (0.25,
            // 0.18, 19.45), running from the foul line to the pin deck's end.
            Box(gutter, side * 0.53f, -0.2f, -7.55f, side * 0.78f, -0.02f, 11.9f).isTrigger = true;
            Box(gutter, side * 0.53f, -0.3f, -14f, side * 0.78f, -0.07f, 11.9f).material = slick;
            Box(gutter, side * 0.78f, -0.3f, -14f, side * 0.9f, 0.3f, 12.6f).material = slick;
            // Side walls of the pin box run from x 0.9 to 1 and z 10.3 to 12.8; pin_box_back and
            // pin_box_top close the box behind and above.
            Box(lane, side < 0 ? "pin_box_left" : "pin_box_right", side * 0.9f, -0.5f, 10.3f, side * 1f, 1f, 12.8f);
        }
        Box(lane, "pin_box_back", -0.95f, -0.3f, 12.6f, 0.95f, 1f, 12.8f);
        Box(lane, "pin_box_top", -0.95f, 0.9f, 10.3f, 0.95f, 1f, 12.8f);
        GameObject pit = Obj("pin_box_bottom", lane);
        // The trigger, at y -0.25 to -0.05, sits directly on the solid floor box below it, which
        // tops out at -0.25; both span x ±0.78 and z 11.9 to 12.6.
        Box(pit, -0.78f, -0.25f, 11.9f, 0.78f, -0.05f, 12.6f).isTrigger = true;
        Box(pit, -0.78f, -0.5f, 11.9f, 0.78f, -0.25f, 12.6f);

        GameObject rack = Obj("PinRack");
        // pinMat is made once and shared by every pin's standard and core slots, while the base
        // and easy materials are new instances for each pin.
        PhysicMaterial pinMat = Material("StandardPin", 0.4f);
        for (int i = 0; i < 10; i++)
        {
            // Names run Pin01 to Pin10 through the D2 format.
            GameObject pinObj = Obj("Pin" + (i + 1).ToString("D2"), rack);
            // Pin 5 (index 4) lands at x 0, z 10.8 + 2 × 0.264 = 11.328. Pins side by side are 2 ×
            // 0.1524 ≈ 0.305 apart, and pins in neighbouring rows are √(0.1524² + 0.264²) ≈ 0.305
            // apart too.
            pinObj.transform.position = new Vector3(PinX[i] * 0.1524f, 0.145f, 10.8f + PinRow[i] * 0.264f);
            pinObj.AddComponent<Rigidbody>().mass = 1.5f;
            pinObj.AddComponent<MeshRenderer>();
            // Each pin gets two separate AudioSources.
            pinObj.AddComponent<AudioSource>();
            pinObj.AddComponent<AudioSource>();
            Pin pin = pinObj.AddComponent<Pin>();
            pin.standardPinPhysicMat = pinMat;
            pin.standardPinCorePhysicMat = pinMat;
            pin.standardPinBasePhysicMat = Material("StandardPinBase", 0.5f);
            pin.easyPinPhysicMat = Material("EasyPin", 0.3f);
            // Heights from the pin's centre of mass, 0.145 above its base: SphereTop, SphereTop2, SphereTop3, Sphere1 and
            // Sphere2 are spheres, PinMiddle0 and Cylinder (the neck) capsules, pin_base a sphere.
            float[] heights = { 0.2f, 0.165f, 0.14f, -0.055f, 0.005f, -0.025f, -0.115f, 0.105f };
            // The radii pair by index with the heights; for example, Sphere1 (index 3) is the
            // widest sphere, 0.058 in radius, centred 0.055 below the centre of mass.
            float[] radii = { 0.032f, 0.03f, 0.026f, 0.058f, 0.055f, 0.06f, 0.03f, 0.025f };
            for (int c = 0; c < PinColliders.Length; c++)
            {
                GameObject part = Obj(PinColliders[c], pinObj);
                // PinMiddle0 (5) and Cylinder (7) are capsules along the collider's default Y
                // axis, 0.16 and 0.12 tall end to end including their rounded caps.
                if (c == 5 || c == 7)
                {
                    CapsuleCollider capsule = part.AddComponent<CapsuleCollider>();
                    capsule.center = new Vector3(0f, heights[c], 0f);
                    capsule.radius = radii[c];
                    capsule.height = c == 5 ? 0.16f : 0.12f;
                }
                else
                {
                    SphereCollider sphere = part.AddComponent<SphereCollider>();
                    sphere.center = new Vector3(0f, heights[c], 0f);
                    sphere.radius = radii[c];
                }
            }
        }

        GameObject ball = Obj("BowlingBall");
        // The centre at y 0.109, the ball's radius, rests it on the floor top at y 0; z -9.5 puts
        // it behind the foul line at -7.55.
        ball.transform.position = new Vector3(0f, 0.109f, -9.5f);
        ball.AddComponent<Rigidbody>().mass = 7f;
        ball.AddComponent<SphereCollider>().radius = 0.109f;
        // The ball gets three AudioSources before its Ball script.
        for (int i = 0; i < 3; i++)
        {
            ball.AddComponent<AudioSource>();
        }
        ball.AddComponent<Ball>();

        // The eight bowlers wait inactive until Player.StartGame picks theirs; the ball goes in the hand bone.
        GameObject bowlers = Obj("Bowlers");
        foreach (string name in BowlerData.characterNames)
        {
            // Each bowler starts inactive at z -8.3, 0.75 behind the foul line.
            GameObject bowler = Obj(name, bowlers, false);
            bowler.transform.position = new Vector3(0f, 0f, -8.3f);
            Obj("BowlingBallHandBone", bowler).transform.localPosition = new Vector3(0.15f, 0.2f, 0.6f);
            bowler.AddComponent<AudioSource>();
            // Every call adds to the same Animation: seven 1-second clips, Idle and SitIdle at 2
            // seconds, and BackSwing at 0.3 seconds. Clips returns the shared component, so
            // GetClip works on either result.
            Animation anim = Clips(bowler, 1f, "ThrowBall", "TimesUp", "SitReact1", "SitReact2", "SitReact3", "StandingIdle", "Cheer");
            Clips(bowler, 2f, "Idle", "SitIdle").GetClip("Idle").wrapMode = WrapMode.Loop;
            anim.GetClip("SitIdle").wrapMode = WrapMode.Loop;
            Clips(bowler, 0.3f, "BackSwing");
            // The event fires halfway through the 1-second ThrowBall clip and calls
            // ThrowBallCallback by name on the bowler's components.
            AnimationEvent release = new AnimationEvent();
            release.time = 0.5f;
            release.functionName = "ThrowBallCallback";
            anim.GetClip("ThrowBall").AddEvent(release);
            bowler.AddComponent<Bowler>();
            // Only Brian gets the 3-second Celebration1 clip and the Brian component, both added
            // after Bowler.
            if (name == "Brian")
            {
                Clips(bowler, 3f, "Celebration1");
                bowler.AddComponent<Brian>();
            }
        }

        // The sweeper's up and down clips last 1 second, and the pinsetter's last 1.5 seconds;
        // only the pinsetter gets a script.
        Clips(Obj("Alley_Sweeper"), 1f, "SweeperUp", "SweeperDown");
        GameObject setter = Obj("Alley_PinSetter");
        Clips(setter, 1.5f, "PinSetterUp", "PinSetterDown");
        setter.AddComponent<PinSetter>();

        GameObject cameras = Obj("Cameras");
        GameObject gameCamera = Obj("GameCamera", cameras);
        gameCamera.transform.position = new Vector3(0f, 1.6f, -10.5f);
        // The clip names come from GameCamera's constants: two fly-ins of 2.5 seconds and three of
        // 1.5 seconds.
        Clips(gameCamera, 2.5f, GameCamera.cameraFlyInGameStart, GameCamera.cameraFlyIn300Game);
        Clips(gameCamera, 1.5f, GameCamera.cameraFlyInShort, GameCamera.cameraFlyInNaked, GameCamera.cameraFlyInRedPin);
        gameCamera.AddComponent<GameCamera>();
        gameCamera.AddComponent<FreeCam>();
        // PlayerCamera and OverheadReplayCamera are bare objects with no components.
        Obj("PlayerCamera", cameras);
        Obj("ReplayCamera", cameras).AddComponent<ReplayCamera>();
        Obj("OverheadReplayCamera", cameras);

        GameObject replay = Obj("ReplayManager");
        replay.AddComponent<ReplayManager>();
        replay.AddComponent<ReplayPlaybackManager>();

        // The HUD: the bowler's scoreboard, the hook indicator and the helpers (HelperManager hides them at start).
        GameObject ui = Obj("UI Canvas");
        // Both scoreboards get the same slide clips and four rows, Scoreboard_P1 to Scoreboard_P4;
        // the Scoreboard component is added before the rows are made.
        foreach (string board in new[] { "AllPlayersScoreboard", "MiniScoreboard" })
        {
            GameObject boardObj = Obj(board, ui);
            Clips(boardObj, 0.5f, "SlideOn", "SlideOff");
            boardObj.AddComponent<Scoreboard>();
            for (int p = 1; p <= 4; p++)
            {
                ScoreRow("Scoreboard_P" + p, boardObj);
            }
        }
        // The current player's board is itself a full score row, with PlayerScore, that then gets
        // slide clips and its own script.
        GameObject current = ScoreRow("CurrentPlayerScoreboard", ui);
        Clips(current, 0.5f, "SlideOn", "SlideOff");
        current.AddComponent<CurrentPlayerScoreboard>();
        GameObject hook = Obj("HookIndicator", ui);
        Obj("Marker", hook);
        Clips(hook, 0.5f, "SlideOn", "SlideOff");
        hook.AddComponent<HookSelector>();

        // Each HelperObj panel gets a CanvasGroup and fade clips, then its own parts and script.
        GameObject throwHelp = HelperObj("HelperThrowBall", ui);
        Text("RollBackText", throwHelp, "ROLL BACK TO WIND UP");
        Text("RollForwardText", throwHelp, "ROLL FORWARD TO THROW");
        Obj("Hand", throwHelp).AddComponent<Animator>();
        throwHelp.AddComponent<ThrowBallHelper>();
        GameObject sideHelp = HelperObj("HelperSideMove", ui);
        Obj("Hand", sideHelp).AddComponent<Animator>();
        sideHelp.AddComponent<BowlerSideMoveHelper>();
        GameObject hookHelp = HelperObj("HelperHook", ui);
        Image("LeftButton", hookHelp);
        Image("RightButton", hookHelp);
        // This second HookIndicator, with its own Marker, lives under the hook helper; it shares
        // its name with the HUD one and differs only by parent.
        GameObject icon = Obj("HookIndicator", hookHelp);
        Obj("Marker", icon);
        icon.AddComponent<HookSelectorIcon>();
        hookHelp.AddComponent<HookHelper>();
        GameObject powerHelp = HelperObj("HelperPowerMeter", ui);
        GameObject hand = Obj("Hand", powerHelp);
        hand.AddComponent<Animator>();
        hand.AddComponent<HandHelpObject>();
        GameObject meter = Obj("PowerMeter", powerHelp);
        Image("PowerMeterIntensity", meter);
        meter.AddComponent<PowerMeterIcon>();
        powerHelp.AddComponent<PowerMeterHelper>();
        // The reset helper gets the plain Helper component and no children.
        HelperObj("HelperResetBowler", ui).AddComponent<Helper>();

        // The game's screens; those that hide themselves in Start are active at load.
        GameObject screens = Obj("GameScreensCanvas");
        GameObject enter = Obj("EnterGameScreen", screens);
        // Made with a RectTransform from the start and parented with worldPositionStays false, so
        // its local values stay as created.
        GameObject video = new GameObject("VideoImage", typeof(RectTransform));
        video.transform.SetParent(Obj("VideoBackground", enter).transform, false);
        video.AddComponent<RawImage>();
        video.AddComponent<MoviePlayer>();
        enter.AddComponent<EnterGameScreen>();
        GameObject scores = Obj("ScoresScreen", screens);
        // The scores screen holds four full score rows.
        for (int p = 1; p <= 4; p++)
        {
            ScoreRow("Scoreboard_P" + p, scores);
        }
        scores.AddComponent<ScoresScreen>();
        GameObject endOfGame = Obj("EndOfGameScreen", screens);
        Image("Avatar", endOfGame);
        Text("FinalScore", endOfGame);
        Text("NumberStrikes", endOfGame);
        Text("NumberSpares", endOfGame);
        endOfGame.AddComponent<EndOfGameScreen>();
        GameObject again = Obj("PlayAgainScreen", screens);
        // Yes and No each get a child named Highlight showing its highlighted sprite.
        Image("Highlight", Obj("Yes", again)).sprite = Art("YesHighlighted");
        Image("Highlight", Obj("No", again)).sprite = Art("NoHighlighted");
        again.AddComponent<AudioSource>();
        again.AddComponent<PlayAgainScreen>();
        // Three letters that slide on; each blinks while it is being entered.
        GameObject initials = Obj("EnterInitialsScreen", screens);
        for (int i = 1; i <= 3; i++)
        {
            // Initial1 to Initial3 each carry an EnterInitialsTextBox.
            Text("Initial" + i, initials).gameObject.AddComponent<EnterInitialsTextBox>();
        }
        Clips(initials, 0.5f, "SlideOn", "SlideOff");
        initials.AddComponent<AudioSource>();
        initials.AddComponent<EnterInitialsScreen>();
        // Every object that HighScoreScreens returns is switched off here.
        foreach (GameObject table in HighScoreScreens(screens))
        {
            table.SetActive(false);
        }
        GameObject beer = Obj("BeerFrameScreen", screens);
        Clips(Obj("Beer", beer), 1f, "BeerAnim");
        Image beerText = Image("Text", beer);
        beerText.sprite = Art("BeerFrame");
        Clips(beerText.gameObject, 1f, "BeerText");
        Obj("Splash", beer).AddComponent<Animator>();
        beer.AddComponent<AudioSource>();
        beer.AddComponent<BeerFrameScreen>();
        GameObject money = Obj("ContinueGameMoneyScreen", screens);
        foreach (string label in new[] { "MoneyDueLabel", "SwipesLabel", "InsertMoneyLabel", "ForMoreFramesLabel" })
        {
            // Each sprite name is the label name without Label: MoneyDueLabel shows MoneyDue, and
            // ForMoreFramesLabel shows ForMoreFrames.
            Image(label, money).sprite = Art(label.Replace("Label", ""));
        }
        // Finds ForMoreFramesLabel by name, so the loop above must have made it first.
        Image("NumberOfFrames", money.transform.Find("ForMoreFramesLabel").gameObject);
        Text("MoneyDue", money);
        Text("TimeoutCounter", money);
        Text("Swipes", money);
        ScoreRow("PlayerScoreboard", money);
        ContinueGameMoneyScreen moneyScreen = money.AddComponent<ContinueGameMoneyScreen>();
        // Two separate AudioSources go into the screen's coin and clock fields.
        moneyScreen.coinSoundSource = money.AddComponent<AudioSource>();
        moneyScreen.clockSoundSource = money.AddComponent<AudioSource>();
        // The tournament canvas is built last among the screens, by TournamentCanvas.
        TournamentCanvas();

        // Each graphic plays as long as its one clip; its Name shows whose it is.
        GameObject graphics = Obj("ScreenGraphicCanvas");
        // Eleven graphics; only StrikesInARow gets a Count text, and only ScreenTransition's clip
        // lasts 1 second instead of 2.
        foreach (string name in new[] { "StrikeGraphic", "SpareGraphic2", "ScreenTransition", "TurkeyGraphic", "BeerFrameStrike", "RedPinStrike",
            "StrikesInARow", "TournamentChampion", "300Club", "GameWonGraphic", "NakedBowlEarned" })
        {
            GameObject graphic = Obj(name, graphics);
            Image("Name", graphic);
            if (name == "StrikesInARow")
            {
                Text("Count", graphic);
            }
            Clips(graphic, name == "ScreenTransition" ? 1f : 2f, name);
            graphic.AddComponent<AudioSource>();
            graphic.AddComponent<ScreenGraphic>();
        }

        // Laid out switched off: Bowling.StartGame shows it for an attract game only.
        GameObject overlay = Obj("AttractBowlOverlay", Obj("AttractBowlCanvas"), false);
        overlay.AddComponent<Image>();
        Image("Text", overlay);
        overlay.AddComponent<AttractBowlingOverlay>();

        // The marker gets a renderer, an AudioSource and one 1-second clip named after itself.
        GameObject marker = Obj("LeftRightMarker");
        marker.AddComponent<MeshRenderer>();
        marker.AddComponent<AudioSource>();
        Clips(marker, 1f, "LeftRightMarker");
        marker.AddComponent<LeftRightMarker>();
    }

    // Named clips of the given length on the object's Animation.
    static Animation Clips(GameObject go, float seconds, params string[] names)
    {
        // Reuses an existing Animation, so repeated calls on one object add all their clips to the
        // same component.
        Animation anim = go.GetComponent<Animation>();
        if (anim == null)
        {
            anim = go.AddComponent<Animation>();
        }
        foreach (string name in names)
        {
            // Each clip carries only its length and its name.
            AnimationClip clip = new AnimationClip();
            clip.length = seconds;
            anim.AddClip(clip, name);
        }
        return anim;
    }

    // A static box from its world corners, on the object of that name (made under parent) or on parent itself.
    static BoxCollider Box(GameObject parent, string name, float x0, float y0, float z0, float x1, float y1, float z1)
    {
        // Makes a child named name under parent and puts the box on that child.
        return Box(Obj(name, parent), x0, y0, z0, x1, y1, z1);
    }

    static BoxCollider Box(GameObject go, float x0, float y0, float z0, float x1, float y1, float z1)
    {
        // Takes two opposite world corners: the centre is their midpoint, and the size is their
        // difference. Only the width is made absolute, so y and z must be passed low to high; for
        // example, the pit floor (-0.78, -0.5, 11.9)–(0.78, -0.25, 12.6) gives centre (0, -0.375,
        // 12.25) and size (1.56, 0.25, 0.7).
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = new Vector3((x0 + x1) * 0.5f, (y0 + y1) * 0.5f, (z0 + z1) * 0.5f);
        box.size = new Vector3(Mathf.Abs(x1 - x0), y1 - y0, z1 - z0);
        return box;
    }

    static PhysicMaterial Material(string name, float friction)
    {
        // Sets only the name and dynamic friction; everything else stays at PhysicMaterial's
        // defaults.
        PhysicMaterial material = new PhysicMaterial();
        material.name = name;
        material.dynamicFriction = friction;
        return material;
    }

    // A PlayerScore with its name, avatar and the marks and running total of each frame.
    static GameObject ScoreRow(string name, GameObject parent)
    {
        // A row has Name, Avatar, two throw texts for frames 1 to 9, three for frame 10 and one
        // score text per frame: 33 children, named like "F10 Throw3" and "F10 Score".
        GameObject row = Obj(name, parent);
        Image("Name", row);
        Image("Avatar", row);
        for (int f = 1; f <= 10; f++)
        {
            for (int t = 1; t <= (f == 10 ? 3 : 2); t++)
            {
                Text("F" + f + " Throw" + t, row);
            }
            Text("F" + f + " Score", row);
        }
        // PlayerScore is added after its children exist.
        row.AddComponent<PlayerScore>();
        return row;
    }

    static GameObject HelperObj(string name, GameObject parent)
    {
        // Every helper panel gets a CanvasGroup and 0.3-second FadeIn and FadeOut clips.
        GameObject helper = Obj(name, parent);
        helper.AddComponent<CanvasGroup>();
        Clips(helper, 0.3f, "FadeIn", "FadeOut");
        return helper;
    }
}
