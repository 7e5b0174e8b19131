using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/**
 * Manages the menu for selecting bowlers.
 */
public class MenuSelectBowler : MenuScreen {
    private enum State {
        SELECT_BOWLER,
        ENTER_INITIALS,
        PLAYER_PROMPT,
    }

    // note: these are the buttons located on the MenuSelectBowler screen,
    // not to be confused with the character buttons in the game!  
    public MenuSelectableItem selectPeter;
    public MenuSelectableItem selectLois;
    public MenuSelectableItem selectStewie;
    public MenuSelectableItem selectBrian;
    public MenuSelectableItem selectChris;
    public MenuSelectableItem selectMeg;
    public MenuSelectableItem selectQuagmire;
    public MenuSelectableItem selectCleveland;

    private State state;
    private int numSelectionsMade;
    private int numPlayers;

    // selected sprites of player 1, player 2, etc
    // these will be displayed on top of the character buttons
    private List<Sprite> playerSelectedSprites;

    // list of player label sprites that will appear atop the screen indicating 
    // which player is selecting characters
    private List<Sprite> playerLabels;

    // key: character name, value: model for the character
    // these are modified versions of the bowler avatars that
    // will be animated when the player highlights the character
    // button
    private Dictionary<string, GameObject> bowlerModels;

    // key: menu character button, value: index of character
    // helps us relate the characters button highlightable to
    // to the character type
    private Dictionary<MenuSelectableItem, int> characterButtons;

    private Image playerNumberSprite;
    private Image characterNameSprite;
    private GameObject currentSelected3DModel;
    private GameObject modelCamera;

    private EnterInitialsScreen enterInitials;
    private MusicManager musicManager;
    private AudioSource audioSource;
    private AudioClip peterFallDownStairsClip;

    private PlayerPrompt playerPrompt;

    //as an easter egg, Peter falls downstairs on this menu
    private float timer;
    private bool peterFalling;
    private bool peterFallAnimPlayed;

    /// <summary>
    /// Both arrays are indexed by BowlerData.Character value, not by button position, so each needs
    /// one entry per character in enum order.
    /// </summary>
    private Vector3[] cameraPosition = {
        new Vector3(-97.48f, 1.6f, -13.63f),
        new Vector3(-100f, 1.19f, -9.8f),
        new Vector3(-98.45f, 0.65f, -12.5f),
        new Vector3(-100.33f, 0.49f, -9.32f),
        new Vector3(-94.63f, 1.67f, -16.05f),
        new Vector3(-87.68f, 1.22f, -18.73f),
        new Vector3(-93.87f, 1.32f, -11.89f),
        new Vector3(-102f, 0.86f, -10.18f),
    };

    private Vector3[] cameraRotation = {
        new Vector3(9.5f, -147f, 0f),
        new Vector3(4.89f, 0f, 0f),
        new Vector3(6.2f, 200f, 0f),
        new Vector3(5.058f, 9.5f, 0f),
        new Vector3(12.5f, 185f, 0f),
        new Vector3(7.22f, 270f, 0f),
        new Vector3(7.654f, -147f, 0f),
        new Vector3(-1.74f, -25.2f, 0f),
    };


    // initialize the screen
    // load in sprites that will become important later
    // setup the 3d modesl that will display when the player highlights
    // the character there name and selects them
    private void Setup () {
        playerSelectedSprites = new List<Sprite>();
        playerLabels = new List<Sprite> ();

        // Index k holds the marker for player k+1 ("Menus/P1" to "Menus/P8"). Eight entries cap
        // how many players this screen can seat.
        for (int i = 0; i < 8; ++i) {
            string spriteName = string.Format ("Menus/P{0}", i + 1);
            Sprite sprite = (Sprite)Resources.Load (spriteName, typeof(Sprite));
            playerSelectedSprites.Add (sprite);

        }

        for(int i = 0; i < 8; ++i) {
            // The {0:00} format pads to two digits, giving "Menus/Player01" to "Menus/Player08".
            string spriteName = string.Format ("Menus/Player{0:00}", i + 1);
            Sprite sprite = (Sprite)Resources.Load (spriteName, typeof(Sprite));
            playerLabels.Add (sprite);
        }

        bowlerModels = new Dictionary<string, GameObject>();

        // 3d models for the bowlers, we need to find it in hierarchy
        GameObject lanes = GameObject.Find ("lane_01");

        // Models are children of lane_01 named exactly as in BowlerData.characterNames, and stay
        // hidden until highlighted.
        foreach(string name in BowlerData.characterNames) {
            GameObject bowlerModel = lanes.transform.Find (name).gameObject;
            bowlerModels.Add (name, bowlerModel);
            bowlerModel.SetActive (false);
        }

        playerNumberSprite = transform.Find ("PlayerNumber").GetComponent<Image> ();
        characterNameSprite = transform.Find ("CharacterName").GetComponent<Image> ();
        modelCamera = GameObject.Find ("SelectBowler3DModelCamera");
        enterInitials = transform.Find("EnterInitials").GetComponent<EnterInitialsScreen>();

        playerPrompt = transform.Find("PlayerPrompt").GetComponent<PlayerPrompt>();

        peterFallDownStairsClip = Resources.Load("Audio/Menu/PeterFallsDownStairsBleeped") as AudioClip;

        state = State.SELECT_BOWLER;
    }

    //Make all functionality active.
    public override void Activate () {
        // Setup runs on every activation, which rebuilds the sprite lists and model table and
        // resets state to SELECT_BOWLER.
        Setup ();

        Settings.Instance.ClearBowlerData ();
        buttonGroup.Clear ();
        numSelectionsMade = 0;

        // note: differs from normal browsing on this screen
        // reason could be because of the picture layout
        buttonReadDirection = SelectableDirection.FREE;

        if (Settings.Instance.IsTournament) {
            numPlayers = Settings.Instance.NumTournamentPlayers;
        } else {
            numPlayers = Settings.Instance.NumPlayers;
        }

        currentSelection = 0;

        // A new dictionary is created each time, because adding the same buttons to an old one
        // would throw on the repeated keys.
        characterButtons = new Dictionary<MenuSelectableItem, int> ();
        characterButtons.Add (selectPeter, (int)BowlerData.Character.PETER);
        characterButtons.Add (selectLois, (int)BowlerData.Character.LOIS);
        characterButtons.Add (selectStewie, (int)BowlerData.Character.STEWIE);
        characterButtons.Add (selectBrian, (int)BowlerData.Character.BRIAN);
        characterButtons.Add (selectChris, (int)BowlerData.Character.CHRIS);
        characterButtons.Add (selectMeg, (int)BowlerData.Character.MEG);
        characterButtons.Add (selectQuagmire, (int)BowlerData.Character.QUAGMIRE);
        characterButtons.Add (selectCleveland, (int)BowlerData.Character.CLEVELAND);

        // dont show the player numbers, their generated dynamically
        // after characters are selected
        foreach (MenuSelectableItem item in characterButtons.Keys) {
            // Hides any player markers left over from an earlier round.
            item.transform.Find ("PlayerNum").gameObject.SetActive (false);
        }

        // Group indices, which currentSelection uses, follow a different order from the character
        // enum; characterButtons converts between the two.
        buttonGroup.AddItem (selectPeter,     0);
        buttonGroup.AddItem (selectLois,      1);
        buttonGroup.AddItem (selectBrian,     2);
        buttonGroup.AddItem (selectChris,     3);
        buttonGroup.AddItem (selectCleveland, 4);
        buttonGroup.AddItem (selectMeg,       5);
        buttonGroup.AddItem (selectStewie,    6);
        buttonGroup.AddItem (selectQuagmire,  7);

        // the bowler (gun) selection screen has bowlers laid out in a 
        // 4 tall by 2 wide grid that is transparent to the second column
        // so we need to account for that when computing the selection
        // between bowlers
        buttonGroup.SetGrid (new Vector2 (2, 4));

        // highlight the first button by default
        bowlerModels.TryGetValue ("Peter", out currentSelected3DModel);
        // This relies on "Peter" being a key in bowlerModels. HighlightedItemChanged below swaps
        // it for the model at group index 0.
        currentSelected3DModel.SetActive (true);

        if (musicManager == null) {
            musicManager = GameObject.Find ("MusicManager").GetComponent<MusicManager> ();
        }

        if (audioSource == null) {
            audioSource = GetComponent<AudioSource> ();
        }

        // activate the random peter falling out of the sky easter egg if
        // on "Conflict" mode
        GameObject lane = GameObject.Find ("lane_01");
        GameObject god = lane.transform.Find ("God").gameObject;
        if (Settings.Instance.FamilyMode) {
            god.SetActive (false);
        } else {
            god.SetActive (true);
            // The music ducks to 0.015 while the clip plays; Update restores it to 0.7 once the
            // clip has finished.
            musicManager.FadeTo (0.015f, 1f);
            audioSource.clip = peterFallDownStairsClip;
            audioSource.Play ();
        }

        // hold the falling peter animation for a moment before it plays
        Animator peterFalling = transform.Find ("PeterFalling").GetComponent<Animator> ();
        // Speed 0 freezes the animation, and Update releases it 1.5 seconds later.
        peterFalling.speed = 0f;
        timer = Time.time + 1.5f;
        peterFallAnimPlayed = false;
        this.peterFalling = true;

        UpdateHighlights ();
        HighlightedItemChanged (0);

        // Multiplayer and tournament games first show a prompt, which blocks selection until it is
        // dismissed.
        if (Settings.Instance.NumPlayers > 1 || Settings.Instance.IsTournament) {
            playerPrompt.Activate ();
            state = State.PLAYER_PROMPT;
        }
    }

    protected override void Update () {
        // base.Update, which reads input and moves the highlight, runs only in this state, so the
        // prompt and initials entry block bowler choices.
        if (state == State.SELECT_BOWLER) {
            base.Update ();

            if (peterFalling) {
                if (!peterFallAnimPlayed) {
                    if (Time.time > timer) {
                        Animator peterFalling = transform.Find ("PeterFalling").GetComponent<Animator> ();
                        peterFalling.speed = 1f;
                        peterFallAnimPlayed = true;
                    }
                }
                else {
                    // after peter has been falling for a few seconds, fade the music back
                    // really isn't the best way to represent a music fade, meh
                    if (!audioSource.isPlaying) {
                        musicManager.FadeTo (0.7f, 0.3f);
                        peterFalling = false;
                    }
                }
            }
        }
        else if (state == State.ENTER_INITIALS) {
            // if this is tourney mode, we wait for initials to be entered
            if (Settings.Instance.IsTournament) {
                if (enterInitials.IsDone()) {
                    string initials = enterInitials.GetInitials ();
                    // numSelectionsMade is still the index of the player choosing, because
                    // BowlerSelectionComplete increments it afterwards.
                    Settings.Instance.SetTournamentInitials (numSelectionsMade, initials);

                    enterInitials.DeActivate ();

                    if (numSelectionsMade >= numPlayers) {
                        EventManager.TriggerEvent (EventManager.EventID.MENU_COMPLETE, (int)MenuManager.Menu.MENU_SELECT_BOWLER);
                    } else {
                        BowlerSelectionComplete ();
                    }
                }
            }
            else {
                // Initials are taken only in tournaments, so any other game goes straight back to
                // selection.
                state = State.SELECT_BOWLER;
            }
        } else if (state == State.PLAYER_PROMPT) {

            if (playerPrompt.IsDisplayed () && controller.IsActionSet (VirtualIOController.GameActions.SELECT_BUTTON)) {
                // Clearing consumes the press, so it cannot also select a bowler once selection
                // resumes.
                controller.Clear ();
                playerPrompt.DeActivate ();
            } else if (!playerPrompt.IsActive ()) {
                state = State.SELECT_BOWLER;
            }
        }
    }

    // we need to remove the active bowler controlled by the 
    // currently linked player from the selection screen, before
    // the selection screen is moved off screen.
    // if we do not remove the 3D bowler we get a lot jumpy pop ups
    // because the other bowlers are animated to appear in place
    //
    // NOTE: we were told late that the other bowlers gun selections
    // were not suppose to pop up at all, so in the end it came out
    // well
    protected override void HighlightedItemChanged (int currSelection) {
        // The parameter is unused; the currentSelection field drives every lookup, going from
        // group index to button, character value, name, and then model, sprite and camera.
        if (currentSelected3DModel != null) {
            currentSelected3DModel.SetActive (false);
        }

        // hack n chop!
        MenuSelectableItem bowlerModelSelected = buttonGroup.GetSelectableItem (currentSelection);
        bowlerModels.TryGetValue (BowlerData.characterNames [characterButtons [bowlerModelSelected]], out currentSelected3DModel);

        if (currentSelected3DModel != null) {
            currentSelected3DModel.SetActive (true);
        }

        ResourceManager rm = GameObject.Find ("AppManager").GetComponent<ResourceManager> ();

        characterNameSprite.sprite = rm.GetCharacterSprite(
            ResourceManager.CharacterSpriteType.FULL_NAME, BowlerData.characterNames [characterButtons [bowlerModelSelected]]
        );

        // highlighting buttons changes where the camera rests for the 3d model preview
        // each time a selection is highlightede we change the positions of the camera
        // to fit that bowler model
        modelCamera.transform.position = cameraPosition[characterButtons[bowlerModelSelected]];
        modelCamera.transform.localEulerAngles = cameraRotation[characterButtons[bowlerModelSelected]];
    }

    protected override void SelectionMade () {
        if (Settings.Instance.IsTournament) {
            enterInitials.gameObject.SetActive (true);
            enterInitials.Activate (numSelectionsMade);
            state = State.ENTER_INITIALS;
        } else {
            BowlerSelectionComplete ();
        }
    }

    private void BowlerSelectionComplete () {
        MenuSelectableItem currentButton =  buttonGroup.GetSelectableItem (currentSelection);

        // Slot numSelectionsMade gets this character before the count advances, so the first
        // player fills slot 0 and shows marker P1.
        Settings.Instance.SetBowler (numSelectionsMade, (BowlerData.Character)characterButtons [currentButton]);

        GameObject playerNumber = currentButton.transform.Find ("PlayerNum").gameObject;
        playerNumber.SetActive (true);
        playerNumber.GetComponent<Image> ().sprite = playerSelectedSprites [numSelectionsMade];

        // after a selection has been made we need to make sure those
        // characters can't be selected by subsequent users
        // Move selection implemented in MenuScreen checks the isEnabled
        // variable on the selectable object before moving
        numSelectionsMade++;
        // Disabled buttons are skipped by navigation and by the search below, so no character can
        // be taken twice.
        currentButton.SetEnabled (false);

        if (numSelectionsMade >= numPlayers) {
            audioSource.Stop ();
            EventManager.TriggerEvent (EventManager.EventID.MENU_COMPLETE, (int)MenuManager.Menu.MENU_SELECT_BOWLER);
        } else {
            MenuSelectableItem currentMenuItem = buttonGroup.GetSelectableItem (currentSelection);

            // Moves to the next enabled button, wrapping to 0. The loop ends only if some button
            // is still enabled, so numPlayers must not exceed the eight characters.
            do {
                currentSelection++;

                if (currentSelection >= buttonGroup.GetCount ()) {
                    currentSelection = 0;
                }

                currentMenuItem = buttonGroup.GetSelectableItem (currentSelection);
            } while (!currentMenuItem.IsEnabled ());

            UpdateHighlights ();
            HighlightedItemChanged (currentSelection);

            // This is read after the increment, so after the first choice the banner shows
            // Player02.
            playerNumberSprite.sprite = playerLabels [numSelectionsMade];

            if (Settings.Instance.NumPlayers > 1 || Settings.Instance.IsTournament) {
                playerPrompt.Activate (numSelectionsMade);
                state = State.PLAYER_PROMPT;
            }
        }
    }


    void DrawButtonLineGizmos () {
        Gizmos.color = Color.red;
        Vector3 from = selectPeter.transform.position;
        Vector3 to = selectQuagmire.transform.position;
        Gizmos.DrawLine (from, to);
    }

}
