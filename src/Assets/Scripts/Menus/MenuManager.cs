/*
 * Runs the pre-game menu flow. Start collects five MenuScreen components from scene canvases into
 * a dictionary keyed by Menu value, then hides all of them except the first screen, which it picks
 * from the adjustables. Each screen reports completion with a MENU_COMPLETE event that carries its
 * own Menu value, and MenuChange maps that value to the next screen, plays a transition sound and
 * restarts the menu timeout. Finishing bowler selection records audit counts, charges the game
 * outside home mode and loads the Game scene. A TIME_OUT event returns to Attract unless the
 * money-due screen is showing, which is why currentMenu must always name the visible screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class MenuManager : MonoBehaviour {
    /// <summary>
    /// NUM_MENUS gets no screen; the other values serve both as dictionary keys and as the int
    /// payload that screens send with MENU_COMPLETE.
    /// </summary>
    public enum Menu { MENU_NUM_PLAYERS, MENU_SELECT_BOWLER, MENU_MONEY_DUE, MENU_GAME_TYPE, MENU_TOURN_NUM_PLAYERS, NUM_MENUS }

    /// <summary>
    /// Keyed by the int cast of Menu, so a lookup of an unregistered value such as NUM_MENUS throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<int, MenuScreen> menus;
    /// <summary>
    /// Before Start assigns it, this holds the default MENU_NUM_PLAYERS (0), and ActivateMenu hides
    /// whatever it names.
    /// </summary>
    private Menu currentMenu;
    private AudioClip changeMenuSfx;
    private VirtualIOController controller;

    // Use this for initialization
    void Start () {
        // GameObject.Find only returns active objects, so these canvases must be active when Start
        // runs; the branches below then hide them.
        menus = new Dictionary<int, MenuScreen>();
        GameObject menuCanvas = GameObject.Find("NumberOfPlayersCanvas");
        MenuScreen newMenu = menuCanvas.GetComponent<MenuScreen>();
        menus.Add((int)Menu.MENU_NUM_PLAYERS, newMenu);
        menuCanvas = GameObject.Find("SelectBowlerMenuCanvas");
        newMenu = menuCanvas.GetComponent<MenuScreen>();
        menus.Add((int)Menu.MENU_SELECT_BOWLER, newMenu);
        menuCanvas = GameObject.Find("MoneyInMenuCanvas");
        newMenu = menuCanvas.GetComponent<MenuScreen>();
        menus.Add((int)Menu.MENU_MONEY_DUE, newMenu);
        menuCanvas = GameObject.Find("GameTypeMenuCanvas");
        newMenu = menuCanvas.GetComponent<MenuScreen>();
        menus.Add((int)Menu.MENU_GAME_TYPE, newMenu);
        menuCanvas = GameObject.Find("TournamentCanvas");
        // The tournament screen is a child of TournamentCanvas, and transform.Find locates it even
        // when it is inactive.
        newMenu = menuCanvas.transform.Find("TournamentNumPlayers").GetComponent<MenuScreen>();
        menus.Add((int)Menu.MENU_TOURN_NUM_PLAYERS, newMenu);

        // Deactivate or hide some menus based on adjustables
        if(Adjustables.onePlayerGameOnly == 1)
        {
            // One-player mode forces a single player and skips the player-count and game-type
            // screens. Home mode goes straight to bowler selection, and otherwise the payment
            // screen comes first.
            Settings.Instance.NumPlayers = 1;
            DeActivateMenu(Menu.MENU_SELECT_BOWLER);
            DeActivateMenu(Menu.MENU_TOURN_NUM_PLAYERS);
            DeActivateMenu(Menu.MENU_GAME_TYPE);
            DeActivateMenu(Menu.MENU_NUM_PLAYERS);
            if(HardwareSettings.IsHomeMode())
            {
                DeActivateMenu(Menu.MENU_MONEY_DUE);
                ActivateMenu(Menu.MENU_SELECT_BOWLER);
                currentMenu = Menu.MENU_SELECT_BOWLER;
            }
            else
            {
                ActivateMenu(Menu.MENU_MONEY_DUE);
                currentMenu = Menu.MENU_MONEY_DUE;
            }
        }
        else if(Settings.Instance.FamilyMode || Adjustables.tournaments == 0)
        {
            // Family mode or disabled tournaments start at the player count, with no game-type
            // choice.
            DeActivateMenu(Menu.MENU_SELECT_BOWLER);
            DeActivateMenu(Menu.MENU_MONEY_DUE);
            DeActivateMenu(Menu.MENU_TOURN_NUM_PLAYERS);
            DeActivateMenu(Menu.MENU_GAME_TYPE);
            ActivateMenu(Menu.MENU_NUM_PLAYERS);
            currentMenu = Menu.MENU_NUM_PLAYERS;
        }
        else
        {
            // Otherwise the game-type screen comes first, so that a tournament can be chosen.
            DeActivateMenu(Menu.MENU_SELECT_BOWLER);
            DeActivateMenu(Menu.MENU_MONEY_DUE);
            DeActivateMenu(Menu.MENU_NUM_PLAYERS);
            DeActivateMenu(Menu.MENU_TOURN_NUM_PLAYERS);
            ActivateMenu(Menu.MENU_GAME_TYPE);
            currentMenu = Menu.MENU_GAME_TYPE;
        }

        // Timeout
        if(Adjustables.timeoutsEnabled == 1)
        {
            // MenuChange restarts the timer with the same arguments on each transition, so the
            // limit counts from the last screen change.
            TimeManager timer = GetComponent<TimeManager>();
            timer.TrackTime(Adjustables.timeOutSecondsMenus, -1.0f);
        }

        // Audio
        changeMenuSfx = Resources.Load("Audio/FX/FGB_WhooshNewMenu") as AudioClip;

        // Get input
        GameObject controllerObj = GameObject.Find("InputManager");
        InputManager input = (InputManager)controllerObj.GetComponent("InputManager");
        controller = input.GetController();
        // LateUpdate clears the controller again every frame, so an input flag set during a frame
        // is only seen by that frame's Update calls.
        controller.Clear();
    }
	
	// Update is called once per frame
    void LateUpdate()
    {
        controller.Clear();
    }

    private void OnEnable()
    {
        // Called when the GameObject (or script component) is activated
        EventManager.StartListening(EventManager.EventID.MENU_COMPLETE, MenuChange);
        // Subscriptions follow enable state, so a disabled manager neither changes menus nor
        // reacts to timeouts.
        EventManager.StartListening(EventManager.EventID.TIME_OUT, TimeOut);
    }

    private void OnDisable()
    {
        // Called when the GameObject (or script component) is deactivated
        EventManager.StopListening(EventManager.EventID.MENU_COMPLETE, MenuChange);
        EventManager.StopListening(EventManager.EventID.TIME_OUT, TimeOut);
    }

    private void TimeOut()
    {
        if(Adjustables.timeoutsEnabled == 1)
        {
            // The payment screen is excluded because MenuMoneyIn runs its own countdown back to
            // Attract.
            if(currentMenu != Menu.MENU_MONEY_DUE)
            {
                GoToNewScene("Attract");
            }
        }
    }

    /// <summary>
    /// menuCompleted is the Menu value of the screen that finished. A value matching no branch
    /// changes no screen, but it still plays the sound and restarts the timeout below.
    /// </summary>
    private void MenuChange(int menuCompleted)
    {
        bool eventHandled = false;

        if(menuCompleted == (int)Menu.MENU_NUM_PLAYERS)
        {
            if (HardwareSettings.IsHomeMode())
            {
                ActivateMenu(Menu.MENU_SELECT_BOWLER);
            }
            else
            {
                // Outside home mode, the payment screen is shown only when free play is off and
                // GetMoneyDue is positive. For example, a due amount of 0 goes straight to bowler
                // selection.
                CoinManager cm = GameObject.Find("AppManager").GetComponent<CoinManager>();
                int moneyDue = cm.GetMoneyDue();

                if (Adjustables.freePlayOn == 1)
                {
                    ActivateMenu(Menu.MENU_SELECT_BOWLER);
                }
                else if (moneyDue <= 0)
                {
                    ActivateMenu(Menu.MENU_SELECT_BOWLER);
                }
                else
                {
                    ActivateMenu(Menu.MENU_MONEY_DUE);
                }

            }

        }
        else if(menuCompleted == (int)Menu.MENU_MONEY_DUE)
        {
            ActivateMenu(Menu.MENU_SELECT_BOWLER);
        }
        else if(menuCompleted == (int)Menu.MENU_SELECT_BOWLER)
        {
            // Load level
            eventHandled = true;
            // Setting eventHandled suppresses the transition sound and timeout reset, because the
            // scene is about to change.
            LoadingScreen load = GameObject.Find("LoadingScreenCanvas").transform.Find("LoadingScreen").GetComponent<LoadingScreen>();
            load.Activate();
            GoToNewScene("Game");
        }
        else if(menuCompleted == (int)Menu.MENU_GAME_TYPE)
        {
            // This reads IsTournament as it stands when the game-type screen completes.
            if (Settings.Instance.IsTournament)
            {
                ActivateMenu(Menu.MENU_TOURN_NUM_PLAYERS);
            }
            else
            {
                ActivateMenu(Menu.MENU_NUM_PLAYERS);
            }
        }
        else if(menuCompleted == (int)Menu.MENU_TOURN_NUM_PLAYERS)
        {
            if (HardwareSettings.IsHomeMode())
            {
                ActivateMenu(Menu.MENU_SELECT_BOWLER);
            }
            else
            {
                // This uses the same payment rule as the player-count branch: home mode, free
                // play, or nothing owed skip the payment screen.
                CoinManager cm = GameObject.Find("AppManager").GetComponent<CoinManager>();
                int moneyDue = cm.GetMoneyDue();

                if (Adjustables.freePlayOn == 1)
                {
                    ActivateMenu(Menu.MENU_SELECT_BOWLER);
                }
                else if (moneyDue <= 0)
                {
                    ActivateMenu(Menu.MENU_SELECT_BOWLER);
                }
                else
                {
                    ActivateMenu(Menu.MENU_MONEY_DUE);
                }

            }
        }

        // Play sound effect for changing menus, unless transitioning to new scene (game)
        if(eventHandled == false)
        {
            // Both components are fetched with GetComponent on this GameObject each time.
            AudioSource audioSource = GetComponent<AudioSource>();
            audioSource.clip = changeMenuSfx;
            audioSource.volume = 0.6f;
            audioSource.Play();

            // Update timeout timer
            TimeManager timer = GetComponent<TimeManager>();
            timer.TrackTime(Adjustables.timeOutSecondsMenus, -1.0f);
        }
    }

    /// <summary>
    /// The current screen is hidden before the new one is shown, so only one is active.
    /// SetActive(true) runs before Activate, so the screen's OnEnable subscriptions exist before it
    /// resets itself. Activating the screen that is already current hides it and immediately
    /// re-enables it.
    /// </summary>
    private void ActivateMenu(Menu menuToActivate)
    {
        DeActivateMenu(currentMenu);
        menus[(int)menuToActivate].gameObject.SetActive(true);
        menus[(int)menuToActivate].Activate();
        currentMenu = menuToActivate;
    }

    private void DeActivateMenu(Menu menuToDeactivate)
    {
        menus[(int)menuToDeactivate].gameObject.SetActive(false);
    }

    /// <summary>
    /// Only "Game" records audits, saves them and charges; every other name just loads the scene.
    /// </summary>
    private void GoToNewScene(string sceneToLoad)
    {
        if(sceneToLoad == "Game")
        {
            int numPlayers = 0;
            if(Settings.Instance.IsTournament)
            {
                numPlayers = Settings.Instance.NumTournamentPlayers;
                // Any tournament size other than 4 counts as an eight-player tournament.
                if(numPlayers == 4)
                {
                    Audits.fourPlayerTournaments++;
                }
                else
                {
                    Audits.eightPlayerTournaments++;
                }

                // Play totals count players, not games. For example, a 3-player game adds 3 to
                // totalPlays and to lifetime plays, but 1 to threePlayerGames.
                Audits.totalPlays += (ulong)numPlayers;
                LifetimeAudits.plays += (ulong)numPlayers;
            }
            else
            {
                numPlayers = Settings.Instance.NumPlayers;
                Audits.totalPlays += (ulong)numPlayers;
                LifetimeAudits.plays += (ulong)numPlayers;
                if(Adjustables.threeFrameGame == 1)
                {
                    // This also counts per player, so a 2-player three-frame game adds 2.
                    Audits.threeFrameGamesStarted += (ulong)numPlayers;
                }
                // A player count above 4 adds only to the totals.
                switch(numPlayers)
                {
                    case 1:
                        Audits.onePlayerGames++;
                        break;
                    case 2:
                        Audits.twoPlayerGames++;
                        break;
                    case 3:
                        Audits.threePlayerGames++;
                        break;
                    case 4:
                        Audits.fourPlayerGames++;
                        break;
                    default:
                        break;
                }
            }

            // This loops over the first numPlayers bowler entries, which is the tournament size in
            // tournaments. A character not listed in the switch adds no count.
            for(int i = 0; i < numPlayers; i++)
            {
                BowlerData bd = Settings.Instance.GetBowlerData(i);
                switch(bd.Bowler)
                {
                    case BowlerData.Character.PETER:
                        Audits.peterPlays++;
                        break;
                    case BowlerData.Character.LOIS:
                        Audits.loisPlays++;
                        break;
                    case BowlerData.Character.BRIAN:
                        Audits.brianPlays++;
                        break;
                    case BowlerData.Character.STEWIE:
                        Audits.stewiePlays++;
                        break;
                    case BowlerData.Character.CHRIS:
                        Audits.chrisPlays++;
                        break;
                    case BowlerData.Character.MEG:
                        Audits.megPlays++;
                        break;
                    case BowlerData.Character.QUAGMIRE:
                        Audits.quagmirePlays++;
                        break;
                    case BowlerData.Character.CLEVELAND:
                        Audits.clevelandPlays++;
                        break;
                }
            }

            // Audits are saved before charging and loading the scene.
            Audits.Save();
            LifetimeAudits.Save();

            // Charge for game being played.
            if (!HardwareSettings.IsHomeMode())
            {
                CoinManager cm = GameObject.Find("AppManager").GetComponent<CoinManager>();
                // This deducts GetCost, the full game cost in cents, through UseCash with 0 as the
                // first argument.
                VeltaVoIO.UseCash(0, (uint)cm.GetCost());
            }

        }
        // The scene loads for every name, including Attract on timeout.
        SceneManager.LoadScene(sceneToLoad);
    }
}
