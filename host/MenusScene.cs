/*
 * Builds the Menus scene: the game type, player count, money-in and tournament size menus, the
 * lane holding one model object per character with its camera, and the bowler select canvas with
 * its prompt and initials entry. Animated menu buttons come from PopButton, which names their
 * three sprites after the button. Clips registers empty, named AnimationClips so the animations
 * can be found by name. MenuManager, with its AudioSource and TimeManager, is built last.
 */
using UnityEngine;
using UnityEngine.UI;

// Menus: laid out with only what its scripts look up. The canvases come before MenuManager, so their
// scripts start first (PlayerPrompt hides itself) and MenuManager then shows the first menu.
public static partial class Scenes
{
    static void Menus()
    {
        GameObject gameType = Obj("GameTypeMenuCanvas");
        MenuGameType gameTypeMenu = gameType.AddComponent<MenuGameType>();
        // Two pop buttons plus three helper text sprites, one each for the 3-frame, 10-frame and
        // tournament games. The helper's HelperText and NoTicketsText images are built just below.
        gameTypeMenu.singleGame = PopButton("SingleGame", gameType);
        gameTypeMenu.tournament = PopButton("Tournament", gameType);
        gameTypeMenu.helperText3Frame = Art("HelperText3Frame");
        gameTypeMenu.helperText10Frame = Art("HelperText10Frame");
        gameTypeMenu.helperTextTournament = Art("HelperTextTournament");
        GameObject helper = Obj("ButtonHelper", gameType);
        Image("HelperText", helper);
        Image("NoTicketsText", helper);

        GameObject numPlayers = Obj("NumberOfPlayersCanvas");
        MenuNumPlayers numPlayersMenu = numPlayers.AddComponent<MenuNumPlayers>();
        // One pop button for each player count from one to four.
        numPlayersMenu.onePlayer = PopButton("OnePlayer", numPlayers);
        numPlayersMenu.twoPlayers = PopButton("TwoPlayers", numPlayers);
        numPlayersMenu.threePlayers = PopButton("ThreePlayers", numPlayers);
        numPlayersMenu.fourPlayers = PopButton("FourPlayers", numPlayers);
        GameObject startFrame = Obj("StartFrameHelper", numPlayers);
        // Nine StrikeX images, X1 to X9, then the StartFrame image; StartFrameHelper is added only
        // after all ten exist.
        for (int i = 1; i <= 9; i++)
        {
            Image("X" + i, startFrame).sprite = Art("StrikeX");
        }
        Image("StartFrame", startFrame);
        startFrame.AddComponent<StartFrameHelper>();
        Image("TicketHelper", numPlayers).sprite = Art("TicketHelper");

        GameObject moneyIn = Obj("MoneyInMenuCanvas");
        Image("Background", moneyIn).sprite = Art("MoneyInBackground");
        Image("BackgroundSwipe", moneyIn).sprite = Art("MoneyInBackgroundSwipe");
        // MoneyIn and TimeoutCounter each carry their own AudioSource, while MoneyDue and Swipes
        // are plain texts.
        Text("MoneyIn", moneyIn).gameObject.AddComponent<AudioSource>();
        Text("MoneyDue", moneyIn);
        Text("Swipes", moneyIn);
        Text("TimeoutCounter", moneyIn).gameObject.AddComponent<AudioSource>();
        moneyIn.AddComponent<MenuMoneyIn>();

        // Creates a new TournamentCanvas root and puts TournamentNumPlayers under it; only
        // four-player and eight-player buttons exist.
        GameObject tournNumPlayers = Obj("TournamentNumPlayers", Obj("TournamentCanvas"));
        MenuTournNumPlayers tournNumPlayersMenu = tournNumPlayers.AddComponent<MenuTournNumPlayers>();
        tournNumPlayersMenu.fourPlayers = PopButton("FourPlayers", tournNumPlayers);
        tournNumPlayersMenu.eightPlayers = PopButton("EightPlayers", tournNumPlayers);

        // The bowlers' models the select screen shows, and the camera it moves to each of them.
        GameObject lane = Obj("lane_01");
        // One empty child of lane_01 is made for each name in BowlerData.characterNames, plus God.
        foreach (string name in BowlerData.characterNames)
        {
            Obj(name, lane);
        }
        Obj("God", lane);
        Obj("SelectBowler3DModelCamera");

        GameObject bowlers = Obj("SelectBowlerMenuCanvas");
        bowlers.AddComponent<AudioSource>();
        MenuSelectBowler select = bowlers.AddComponent<MenuSelectBowler>();
        // Two columns of four; the trackball moves by raycasting from one button's box to the next.
        string[] order = { "Peter", "Lois", "Brian", "Chris", "Cleveland", "Meg", "Stewie", "Quagmire" };
        MenuButton[] buttons = new MenuButton[8];
        for (int i = 0; i < 8; i++)
        {
            GameObject go = Obj("Select" + order[i], bowlers);
            // Indices 0 to 3 form the left column at x = -100 and indices 4 to 7 the right at x =
            // 100, with y = 150 - 100 * (i % 4). For example, i = 5 (Meg) lands at (100, 50). The
            // 180 by 80 boxes sit on a 200 by 100 grid, so neighbouring boxes never overlap.
            go.transform.localPosition = new Vector3(i < 4 ? -100 : 100, 150 - 100 * (i % 4), 0);
            go.AddComponent<BoxCollider2D>().size = new Vector2(180, 80);
            go.AddComponent<Image>().sprite = Art("Select" + order[i]);
            Image("PlayerNum", go);
            buttons[i] = go.AddComponent<MenuButton>();
            // The unhighlighted sprite repeats the Image's art, and the highlighted and disabled
            // sprites take the Highlighted and Disabled suffixes.
            buttons[i].unHighlighted = Art("Select" + order[i]);
            buttons[i].highlighted = Art("Select" + order[i] + "Highlighted");
            buttons[i].disabled = Art("Select" + order[i] + "Disabled");
        }
        // The select fields follow the order array, so buttons[0] is Peter and buttons[7] is
        // Quagmire.
        select.selectPeter = buttons[0];
        select.selectLois = buttons[1];
        select.selectBrian = buttons[2];
        select.selectChris = buttons[3];
        select.selectCleveland = buttons[4];
        select.selectMeg = buttons[5];
        select.selectStewie = buttons[6];
        select.selectQuagmire = buttons[7];
        Image("PlayerNumber", bowlers).sprite = Art("Player01");
        Image("CharacterName", bowlers);
        Obj("PeterFalling", bowlers).AddComponent<Animator>();
        GameObject prompt = Obj("PlayerPrompt", bowlers);
        Image("PlayerNumber", prompt);
        // PlayerPromptIn and PlayerPromptOut are 0.5 second clips on the prompt's Animation.
        Clips(prompt.AddComponent<Animation>(), 0.5f, "PlayerPromptIn", "PlayerPromptOut");
        prompt.AddComponent<PlayerPrompt>();
        GameObject initials = Obj("EnterInitials", bowlers);
        for (int i = 1; i <= 3; i++)
        {
            // Three initial boxes, Initial1 to Initial3, each starting with the text "A".
            Text("Initial" + i, initials, "A").gameObject.AddComponent<EnterInitialsTextBox>();
        }
        Clips(initials.AddComponent<Animation>(), 0.5f, "SlideOn", "SlideOff");
        initials.AddComponent<AudioSource>();
        initials.AddComponent<EnterInitialsScreen>();

        GameObject manager = Obj("MenuManager");
        manager.AddComponent<AudioSource>();
        manager.AddComponent<TimeManager>();
        manager.AddComponent<MenuManager>();
    }

    // A button that pops in and out as it is highlighted.
    static MenuButtonAnimated PopButton(string name, GameObject parent)
    {
        // The button's Image starts on its own plain art, the same sprite later stored as
        // unHighlighted.
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>().sprite = Art(name);
        go.AddComponent<AudioSource>();
        Clips(go.AddComponent<Animation>(), 0.25f, "ButtonPopIn", "ButtonPopOut");
        MenuButtonAnimated button = go.AddComponent<MenuButtonAnimated>();
        button.unHighlighted = Art(name);
        button.highlighted = Art(name + "Highlighted");
        button.disabled = Art(name + "Disabled");
        return button;
    }

    /// <summary>
    /// Each name gets a new, empty AnimationClip of the given length, registered under that name.
    /// For example, PopButton adds ButtonPopIn and ButtonPopOut at 0.25 seconds each.
    /// </summary>
    static void Clips(Animation animation, float seconds, params string[] names)
    {
        foreach (string name in names)
        {
            AnimationClip clip = new AnimationClip();
            clip.length = seconds;
            animation.AddClip(clip, name);
        }
    }
}
