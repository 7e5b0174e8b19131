/*
 * Drives the crowd and bowler reactions: taunts or negative reactions after gutters and splits,
 * the strike celebration, and the longer perfect-game (300) celebration. Update runs a small state
 * machine. Start300Celebration enters THREE_HUNDRED_CAMERA, which waits for the camera fly-in
 * animation, then a 2.5 second cheer phase, then shows a screen graphic until it stops, before
 * going back to IDLE. StartStrikeCelebration enters BOWLER_CELEBRATE_ANIM, which returns to IDLE
 * once the celebrating character finishes or is missing. IsCelebrationPlaying and
 * Is300CelebPlaying report flags that these transitions clear, and scene objects are looked up by
 * name each time they are needed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;

public class BowlerReactionManager : MonoBehaviour {
    /// <summary>
    /// Phases of the Update state machine; IDLE does nothing each frame.
    /// </summary>
    private enum State {
       IDLE, 
       BOWLER_CELEBRATE_ANIM,
       THREE_HUNDRED_CAMERA,
       THREE_HUNDRED_CHEER,
       THREE_HUNDRED_SCREENGRAPHIC,
       WAIT
    };

    private CameraManager cameraManager;
    /// <summary>
    /// Absolute Time.time deadline checked by THREE_HUNDRED_CHEER and WAIT, not a countdown.
    /// </summary>
    private float timer;
    private State state;
    private bool isCelebrationPlaying;
    private bool is300CelebPlaying;
    private ScreenGraphic screenGraphic;
    /// <summary>
    /// Character playing the strike celebration; null when the current bowler has no character
    /// component, which BOWLER_CELEBRATE_ANIM treats as already finished.
    /// </summary>
    private FamilyGuyCharacter celebrator;
    /// <summary>
    /// Cheer sources added to this object on the first 300 celebration and reused afterwards;
    /// source i plays cheerClips[i].
    /// </summary>
    private List<AudioSource> audioSources;
    private List<AudioClip>  cheerClips;

    void Start () 
    {
        cameraManager = GameObject.Find("GameManager").GetComponent<CameraManager>();
        isCelebrationPlaying = false;
        is300CelebPlaying = false;

        // Clips are loaded in a fixed order so Start300Celebration can pair source i with clip i,
        // and exactly three are loaded to match its three-step loops.
        cheerClips = new List<AudioClip>(); 
        AudioClip clip = Resources.Load("Audio/FX/FGB_CrowdCheer1") as AudioClip;
        cheerClips.Add(clip);
        clip = Resources.Load("Audio/FX/FGB_CrowdCheer2") as AudioClip;
        cheerClips.Add(clip);
        clip = Resources.Load("Audio/FX/FGB_CrowdCheer3") as AudioClip;
        cheerClips.Add(clip);

        audioSources = new List<AudioSource>();

        state = State.IDLE;
    }

    void Update () {
        switch (state)
        {
        case State.IDLE:
            break;
        case State.BOWLER_CELEBRATE_ANIM:
            // A missing celebrator counts as finished, so this state cannot wait forever.
            if (celebrator == null || celebrator.IsCelebrating() == false)
            {
                if (celebrator != null)
                {
                    celebrator.EndCelebration();
                }
                isCelebrationPlaying = false;
                state = State.IDLE;
            }
            break;
        case State.THREE_HUNDRED_CAMERA:
            GameObject camObj = GameObject.Find("GameCamera");
            Animation anim = camObj.GetComponent<Animation>();
            // When the fly-in clip stops, the cheer phase gets 2.5 seconds; a fly-in ending at
            // t=10 leaves the cheer running until t=12.5.
            if (anim.IsPlaying(GameCamera.cameraFlyIn300Game) == false)
            {
                anim.Stop();
                timer = Time.time + 2.5f;
                state = State.THREE_HUNDRED_CHEER;
            }
            break;
        case State.THREE_HUNDRED_CHEER:
            if (Time.time > timer)
            {
                GameCamera gc = GameObject.Find("GameCamera").GetComponent<GameCamera>();
                gc.SnapTo300Bowler();

                timer = Time.time + 3;

                Bowling game = GameObject.Find("GameManager").GetComponent<Bowling>();
                GameObject aCanvas = GameObject.Find("ScreenGraphicCanvas");
                screenGraphic = aCanvas.transform.Find("300Club").GetComponent<ScreenGraphic>();
                // The 300 graphic is shown for the current player while the music fades out over
                // 0.25 s.
                screenGraphic.Activate(game.CurrentPlayer);

                MusicManager musicManager = GameObject.Find("MusicManager").GetComponent<MusicManager>();
                musicManager.FadeOut(0.25f);
                
                state = State.THREE_HUNDRED_SCREENGRAPHIC;
            }
            break;
        case State.THREE_HUNDRED_SCREENGRAPHIC:
            // The graphic stays up until it reports it has stopped; only then is the 300 flag
            // cleared.
            if (screenGraphic.IsPlaying() == false)
            {
                screenGraphic.DeActivate();
                is300CelebPlaying = false;
                state = State.IDLE;
            }
            break;
        case State.WAIT:
            if (Time.time >= timer)
            {
                isCelebrationPlaying = false;
                state = State.IDLE;
            }
            break;
        default:
            break;
        }
    }

    void OnEnable()
    {
        // These listeners are paired with the removals in OnDisable, so a disabled manager gets no
        // gutter or split events.
        EventManager.StartListening(EventManager.EventID.GUTTER_THROWN, GutterThrown);
        EventManager.StartListening(EventManager.EventID.SPLIT_THROWN, SplitThrown);
    }

    void OnDisable()
    {
        EventManager.StopListening(EventManager.EventID.GUTTER_THROWN, GutterThrown);
        EventManager.StopListening(EventManager.EventID.SPLIT_THROWN, SplitThrown);
    }

    void GutterThrown(int playerIndex)
    {
        PlayNegReactionAudio(playerIndex);
    }

    void SplitThrown(int playerIndex)
    {
        Bowling game = GameObject.Find("GameManager").GetComponent<Bowling>();
        // A split only triggers a reaction when the current player's throw number is 0.
        if (game.CurrentPlayer.GetCurrentThrowNumber() == 0)
        {
            PlayNegReactionAudio(playerIndex);
        }
    }

    /// <summary>
    /// Picks one character at random to speak: the thrower if it has negative reactions, or any
    /// other player with taunts. With thrower 1 having reactions and players 0 and 2 having taunts,
    /// there are three candidates, each with chance 1/3; nothing plays if the list is empty.
    /// </summary>
    public void PlayNegReactionAudio( int playerIndex )
    {
        Bowling game = GameObject.Find("GameManager").GetComponent<Bowling>();
        FamilyGuyCharacter player = game.GetPlayer(playerIndex).GetBowler().GetComponent<FamilyGuyCharacter>();

        List<FamilyGuyCharacter> choices = new List<FamilyGuyCharacter>();
        for (int i = 0; i < game.NumPlayers; i++)
        {
            Bowler b = game.GetPlayer(i).GetBowler();
            FamilyGuyCharacter pc = b.GetComponent<FamilyGuyCharacter>();
            if (pc != null)
            {
                if (playerIndex == i)
                {
                    if (pc.GetNumNegReactions() > 0)
                    {
                        choices.Add(pc);
                    }
                }
                else
                {
                    if (pc.GetNumTaunts() > 0)
                    {
                        choices.Add(pc);
                    }
                }
            }
        }

        if (choices.Count > 0)
        {
            // The integer Range excludes its upper bound, so the index always stays within
            // choices.
            int randomPC = UnityEngine.Random.Range(0, choices.Count);
            FamilyGuyCharacter selectedPC = choices[randomPC];
            // Comparing names decides between reaction and taunt; if the thrower has no character
            // component, every pick taunts.
            if (player != null && selectedPC.GetName() == player.GetName() )
            {
                selectedPC.PlayNegativeReaction();
            }
            else
            {
                selectedPC.PlayTaunt();
            }
        }
    }

    public bool IsCelebrationPlaying()
    {
        return isCelebrationPlaying;
    }

    /// <summary>
    /// Sets every player's sit reaction, has the current bowler's character play its celebration,
    /// and passes the animation length to the camera; animLength stays -1 when there is no
    /// character component. Update then waits in BOWLER_CELEBRATE_ANIM until the character
    /// finishes.
    /// </summary>
    public void StartStrikeCelebration()
    {
        Bowling game = GameObject.Find("GameManager").GetComponent<Bowling>();
        for (int i = 0; i < game.NumPlayers; i++)
        {
            Player p = game.GetPlayer(i);
            p.SitReaction();
        }

        Bowler b = game.CurrentPlayer.GetBowler();
        celebrator = b.GetComponent<FamilyGuyCharacter>();
        int animLength = -1;
        if (celebrator != null)
        {
            animLength = celebrator.PlayCelebration();
        }

        cameraManager.SetupBowlerCelebration(celebrator, animLength);

        isCelebrationPlaying = true;
        state = State.BOWLER_CELEBRATE_ANIM;
    }

    /// <summary>
    /// Ends the strike celebration from outside. It can be called while idle, since it only resets
    /// the flag, the camera, the celebrator and the state.
    /// </summary>
    public void EndStrikeCelebration()
    {
        isCelebrationPlaying = false;
        cameraManager.EndBowlerCelebration();
        if (celebrator != null)
        {
            celebrator.EndCelebration();
        }
        state = State.IDLE;
    }

    /// <summary>
    /// Stages the perfect-game scene. The current player's character moves to x=0, turns 180
    /// degrees about y and cross-fades to StandingIdle, while every other listed character is
    /// activated at its lane cheer position and plays Cheer.
    /// </summary>
    public void Start300Celebration(Bowling game)
    {
    	Lane lane = GameObject.Find("lane_01").GetComponent<Lane>();

        GameObject bowlersParent = GameObject.Find("Bowlers");
        // Loops over every known character name, not just those in the game, so absent characters
        // also appear as cheering spectators; End300Celebration hides them again.
        for (int i = 0; i < BowlerData.characterNames.Count; i++)
        {

		    GameObject go = bowlersParent.transform.Find(BowlerData.characterNames[i]).gameObject;
		    Animation anim = go.GetComponent<Animation>();
            if ( game.CurrentPlayer.GetBowlerData().CharacterName == BowlerData.characterNames[i] )
            {
                go.transform.position = new Vector3(0, go.transform.position.y, go.transform.position.z);
                go.transform.localEulerAngles = new Vector3(0, 180, 0);
                anim.CrossFade("StandingIdle", 0.5f);
            }
            else
            {
    			Vector3 pos = lane.GetStandingCheerPosition(i);
                go.transform.position = pos;
                go.SetActive(true);
		    	go.transform.localEulerAngles = new Vector3(0, 0, 0);
	            anim.Play("Cheer");
            }
        }

        // The God figure cheers only when family mode is off.
        if (Settings.Instance.FamilyMode == false )
        {		
            GameObject goGod = lane.transform.Find("God").gameObject;
            Animation animGod = goGod.GetComponent<Animation>();
            animGod.Play("Cheer");
        }

		GameObject goBruce = lane.transform.Find("Bruce").gameObject;
		Animation animBruce = goBruce.GetComponent<Animation>();
        animBruce.Play("Cheer");

        is300CelebPlaying = true;
		GameCamera gc = GameObject.Find("GameCamera").GetComponent<GameCamera>();
		gc.Setup300Celebration();

        // Sources are created once and reused on later 300 games, so repeated celebrations do not
        // keep adding AudioSource components to this object.
        if (audioSources == null)
        {
            audioSources = new List<AudioSource>(); 
        }

        if (audioSources.Count == 0)
        {
            for (int i = 0; i < 3; i++)
            {
                AudioSource audioSrc = gameObject.AddComponent<AudioSource>();
                audioSrc.clip = cheerClips[i];
                audioSources.Add(audioSrc);
            }
        }

        // PlayDelayed(i) staggers the three cheers at 0, 1 and 2 seconds.
        for (int i = 0; i < 3; i++)
        {
            audioSources[i].PlayDelayed(i);
        }

		MusicManager musicManager = GameObject.Find("MusicManager").GetComponent<MusicManager>();
		musicManager.PlayMusic(MusicManager.Clips.MUSIC1, 0.65f);
                
        // From here Update takes over and waits for the camera's fly-in animation to stop.
        state = State.THREE_HUNDRED_CAMERA;
    }

    /// <summary>
    /// Restores the lane after a perfect game: God and Bruce return to their idle animations,
    /// characters not in the game are deactivated, the cheers stop, every player sits, and the
    /// graphic is removed. Start300Celebration must have run first, because this indexes the three
    /// cheer sources it creates.
    /// </summary>
    public void End300Celebration(Bowling game)
    {
		Lane lane = GameObject.Find("lane_01").GetComponent<Lane>();
		GameObject bowlersParent = GameObject.Find("Bowlers");

		GameObject goGod = lane.transform.Find("God").gameObject;
		Animation animGod = goGod.GetComponent<Animation>();
		animGod.Play("BeerPour");
		GameObject goBruce = lane.transform.Find("Bruce").gameObject;
		Animation animBruce = goBruce.GetComponent<Animation>();
		animBruce.Play("BruceIdle");

		for (int i = 0; i < BowlerData.characterNames.Count; i++)
		{
			if ( game.IsCharacterInGame(BowlerData.characterNames[i]) == false )
			{
				GameObject go = bowlersParent.transform.Find(BowlerData.characterNames[i]).gameObject;
				go.SetActive(false);
			}
		}

        for (int i = 0; i < 3; i++)
        {
            audioSources[i].Stop();
        }

        for (int i = 0; i < game.NumPlayers; i++)
        {
            game.GetPlayer(i).BowlerSit(lane);
        }

		if (screenGraphic != null)
		{
			screenGraphic.DeActivate();
		}

		// Setting IDLE here stops any 300 phase still running in Update.
		state = State.IDLE;
        is300CelebPlaying = false;
    }

    public bool Is300CelebPlaying()
    {
        return is300CelebPlaying;
    }
}
