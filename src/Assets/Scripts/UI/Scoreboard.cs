/*
 * Slides a multi-player scoreboard on and off screen with a small state machine driven by legacy
 * Animation clips. While a request flag is raised each frame, Update moves toward the shown (DOWN)
 * state. Once requests stop, it moves back to hidden (UP), reversing a clip halfway through when
 * needed. StartGame, run on the START_GAME event, binds the four PlayerScore children and their
 * sprites. UpdateScores then redraws every active player's frames.
 */
using System.Collections.Generic;
using UnityEngine;

public class Scoreboard : MonoBehaviour
{
    /// <summary>
    /// UP is hidden and DOWN is fully shown. The two SLIDING states last while their clip plays.
    /// </summary>
    protected enum State
    {
        UP,
        SLIDING_ON,
        DOWN,
        SLIDING_OFF
    }

    protected const int MaxPlayerScores = 4;
    protected State state;
    protected float animTime;
    protected Bowling game;
    protected bool slideInActivated;

    protected List<PlayerScore> playerScores;

    // Use this for initialization
    void Start()
    {
        state = State.UP;

        slideInActivated = false;

        Animation animation = GetComponent<Animation>();

        // The SlideOn clip length is also used to mirror SlideOff times when a slide is reversed.
        animTime = animation["SlideOn"].length;
        animation["SlideOn"].speed = 1.3f;
        animation["SlideOff"].speed = 1.3f;

        playerScores = new List<PlayerScore>();

        game = GameObject.Find("GameManager").GetComponent<Bowling>();
    }

    // Update is called once per frame
    void Update()
    {
        // Donot show the scoreboard if in single player mode, hide it in next ball up mode
        if (game.NumPlayers == 1 || game.GetState().GetStateName() != "StateOnApproach")
        {
            // In single-player games, or outside the approach state, the state machine is frozen
            // wherever it is.
            return;
        }

        Animation animation = GetComponent<Animation>();

        // A slide is complete once its clip stops playing, and the state then settles.
        if (state == State.SLIDING_ON)
        {
            if (!animation.isPlaying)
            {
                state = State.DOWN;
            }
        }
        else if (state == State.SLIDING_OFF)
        {
            if (!animation.isPlaying)
            {
                state = State.UP;
            }
        }


        // The request is consumed every frame, so the board stays down only while SlideInActivated
        // keeps being called, for example while a button is held.
        if (slideInActivated)
        {
            if (state == State.UP)
            {
                state = State.SLIDING_ON;
                SlideOn();
            }
            else if (state == State.SLIDING_OFF)
            {
                float playTime = animation["SlideOff"].time;

                state = State.SLIDING_ON;

                // Starts the reverse clip at the mirrored point so the board does not jump. With a
                // 1.0 s clip and SlideOff at 0.3 s, SlideOn resumes at 0.7 s.
                animation["SlideOn"].time = this.animTime - playTime;
                animation.Play("SlideOn");
            }

            slideInActivated = false;
        }
        else
        {
            // With no request this frame, a shown or incoming board heads back off screen.
            if (state == State.DOWN)
            {
                state = State.SLIDING_OFF;
                SlideOff();
            }
            else if (state == State.SLIDING_ON)
            {
                float playTime = animation["SlideOn"].time;

                state = State.SLIDING_OFF;

                animation["SlideOff"].time = this.animTime - playTime;
                animation.Play("SlideOff");
            }
        }
    }

    public void SlideInActivated()
    {
        slideInActivated = true;
    }

    private void OnEnable()
    {
        EventManager.StartListening(EventManager.EventID.START_GAME, StartGame);
        
    }

    private void OnDisable()
    {
        EventManager.StopListening(EventManager.EventID.START_GAME, StartGame);
    }

    /// <summary>
    /// Walks all four Scoreboard_P slots and clears each one. It fills name and avatar sprites only
    /// for the first numPlayers slots; the other slots keep their images hidden.
    /// </summary>
    public virtual void StartGame(int numPlayers)
    {
        playerScores.Clear();

        List<Player> bowlers = game.Players;

        for (int playerCnt = 0; playerCnt < Scoreboard.MaxPlayerScores; ++playerCnt)
        {
            string playerScoreName = "Scoreboard_P" + (playerCnt + 1);
            GameObject playerScoreObj = transform.Find(playerScoreName).gameObject;

            PlayerScore ps = playerScoreObj.GetComponent<PlayerScore>();
            ps.Clear();

            if (playerCnt < numPlayers)
            {
                ResourceManager resourceMgr = GameObject.Find("AppManager").GetComponent<ResourceManager>();

                Sprite playerNameSprite = resourceMgr.GetCharacterSprite(ResourceManager.CharacterSpriteType.NAME, bowlers[playerCnt].GetBowlerData().CharacterName);
                ps.SetNameImage(playerNameSprite);

                Sprite playerAvatarSprite = resourceMgr.GetCharacterSprite(ResourceManager.CharacterSpriteType.ICON, bowlers[playerCnt].GetBowlerData().CharacterName);
                ps.SetAvatarImage(playerAvatarSprite);

            }

            // All four slots are added whatever numPlayers is, so list indexes line up with player
            // indexes.
            playerScores.Add(ps);
        }
    }

    /// <summary>
    /// Each active player's board is cleared and then redrawn from frame 0 through frameNumber
    /// inclusive.
    /// </summary>
    public void UpdateScores(int frameNumber)
    {
        List<Player> bowlers = game.Players;

        for (int playerCnt = 0; playerCnt < game.NumPlayers; ++playerCnt)
        {
            playerScores[playerCnt].Clear();

            for (int frameCnt = 0; frameCnt <= frameNumber; ++frameCnt)
            {
                playerScores[playerCnt].UpdateFrame(frameCnt, bowlers[playerCnt].GetScore(frameCnt), bowlers[playerCnt].GetThrowResultsForFrame(frameCnt));
            }
        }
    }

    private void SlideOn()
    {
        Animation animation = GetComponent<Animation>();

        if (animation != null)
            animation.Play("SlideOn");
    }

    private void SlideOff()
    {
        Animation animation = GetComponent<Animation>();

        if (animation != null)
        {
            animation.Play("SlideOff");
        }
    }

}
