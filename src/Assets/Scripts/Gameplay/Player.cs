/*
 * Holds one bowler's game state: a Scoresheet that every throw result passes into, counts of
 * helpers, red-pin throws, throw speeds and tickets, and the character objects that stand for the
 * bowler in the scene. StartGame must run before any method that touches bowler, since it finds
 * the character under the Bowlers object and assigns it. BowlerUp and BowlerSit switch between the
 * normal and naked character objects and re-fetch their components, and the hook value is pushed
 * to whichever bowler is current. Frame and game completion are derived from the scoresheet's
 * throw results.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player
{
	private Scoresheet scoreSheet;
	private int currentThrow;
	private BowlerData bowlerData;
	private Bowler bowler;
    private GameObject bowlerObject;
    private GameObject bowlerNakedObject;
    private FamilyGuyCharacter familyGuyCharacter;
    private bool earnedNakedFrame;
	private string initials;
    private int hookValue;
    private bool hasAdjustedHook;
	private int[] helperCount;
	/// <summary>
	/// Gets one entry per ThrowVelocitySet call and is cleared in StartGame; GetThrowVelocities
	/// hands out this same list.
	/// </summary>
	private List<int> throwVelocities;
    private bool isBowling;
    private bool isBowlerNaked;
    private int highScoreRank;
    private int ticketsWon;

    /// <summary>
    /// redPinFrame of -1 means no frame has been set; StartGame resets the two counts but not
    /// redPinFrame.
    /// </summary>
    private int redPinFrontCount;
    private int redPinFrame;
    private int numRedPinStrikes;

	/// <summary>
	/// Initials come from the argument only in tournaments; otherwise they are PL plus the 1-based
	/// index, so index 0 gives PL1.
	/// </summary>
	public Player( int numFramesInGame, BowlerData bowlerData, int index, string initials = "AAA")
	{
		this.bowlerData = bowlerData;
		scoreSheet = new Scoresheet( numFramesInGame );
		currentThrow = 0;

        if ( Settings.Instance.IsTournament )
        {
            this.initials = initials;
        }
        else
        {
            this.initials = string.Format( "PL{0}", ( index + 1 ) );
        }

        isBowling = false;
        highScoreRank = 0;
        earnedNakedFrame = false;
        isBowlerNaked = false;

        bowlerNakedObject = null;

        redPinFrontCount = 0;
        redPinFrame = -1;
        numRedPinStrikes = 0;

		helperCount = new int[(int)HelperManager.HelperType.NUM_HELPERS];
        for(int i = 0; i < helperCount.Length; i++)
        {
            helperCount[i] = 0;
        }

		throwVelocities = new List<int>( );

        ticketsWon = 0;
	}

	public int GetScore( )
	{
		return scoreSheet.GetScore( );
	}

	public int GetScore( int frameNum )
	{
		return scoreSheet.GetScore( frameNum );
	}

	public int GetNumStrikes( )
	{
		return scoreSheet.GetNumStrikes( );
	}

	public int GetNumSpares( )
	{
		return scoreSheet.GetNumSpares( );
	}

	public int GetNumRedPinStrikes( )
	{
		return numRedPinStrikes;
	}

	/// <summary>
	/// A red-pin throw always adds to redPinFrontCount. It also counts as a red-pin strike when,
	/// after this throw is added, the scoresheet reports a strike on the first throw of that frame.
	/// </summary>
	public void ThrowComplete( int frameNum, int pinsDown, List<int> pinStatus, bool redPinFront = false )
	{
		scoreSheet.AddThrow( frameNum, pinsDown, pinStatus, redPinFront );

        if (redPinFront)
        {
            redPinFrontCount++;

            if (IsStrike(frameNum))
            {
                numRedPinStrikes++;
            }
        }
	}

	/// <summary>
	/// A timed-out throw is recorded as zero pins and never as a red-pin throw.
	/// </summary>
	public void TimeOut(int frameNum, List<int> pinStatus)
	{
		ThrowComplete( frameNum, 0, pinStatus );
		bowler.SetIdle();
	}

	public int GetConsecutiveStrikes( )
	{
		return scoreSheet.GetConsecutiveStrikes( );
	}

	private bool IsStrike( int frameNum )
	{
		return scoreSheet.IsStrike( frameNum, 0 );
	}

	public bool IsStrike(int frameNum, int throwNum)
	{
		return scoreSheet.IsStrike( frameNum, throwNum );
	}

	public bool IsSpare(int frameNum, int throwNumber)
	{
		return scoreSheet.IsSpare( frameNum, throwNumber );
	}

	public bool IsSpare( int frameNum )
	{
		return scoreSheet.IsSpare( frameNum );
	}

	public bool IsSplit(int frameNum, int throwNumber = 0)
	{
		return scoreSheet.IsSplit( frameNum, throwNumber );
	}

	/// <summary>
	/// Activates the character named by bowlerData under the Bowlers object and takes its Bowler
	/// component; the character component may be absent, hence the null check.
	/// </summary>
	public void StartGame()
	{
        GameObject bowlers = GameObject.Find("Bowlers");
        string bowlerName = bowlerData.CharacterName;
        bowlerObject = bowlers.transform.Find( bowlerName ).gameObject;
		bowlerObject.SetActive( true );

		bowler = bowlerObject.GetComponent<Bowler>();
		bowler.PrepareForGame( bowlerObject );

        familyGuyCharacter = bowlerObject.GetComponent<FamilyGuyCharacter>();

        if ( familyGuyCharacter != null )
		{
			familyGuyCharacter.StartGame( );
		}

        hasAdjustedHook = false;

		scoreSheet.Clear( );
		currentThrow = 0;

        for(int i = 0; i < helperCount.Length; i++)
        {
            helperCount[i] = 0;
        }

        isBowlerNaked = false;
        earnedNakedFrame = false;
        highScoreRank = 0;
		throwVelocities.Clear( );

        // Outside tournaments and attract games, a start frame of 2 to 10 pre-fills the earlier
        // frames with strikes; for example, startFrame 4 adds a 10-pin strike to frames 0, 1 and
        // 2. Values other than 1 outside that range are only logged.
        if ( !Settings.Instance.IsTournament && !Settings.Instance.IsAttractGame( ) )
		{
			if ( Adjustables.startFrame > 1 && Adjustables.startFrame < 11 )
			{
                List<int> strikeList = new List<int>();
                for (int i = 0; i < 10; i++ )
                {
                    strikeList.Add(1);
                }
                for ( int i = 0; i < Adjustables.startFrame - 1; i++ )
				{
                    scoreSheet.AddThrow( i, 10, strikeList, false );
				}
			}
			else if ( Adjustables.startFrame != 1 )
			{
				Debug.Log( "Invalid Start Frame" );
			}
		}

        ticketsWon = 0;

        redPinFrontCount = 0;
        numRedPinStrikes = 0;
	}

    public void PrepareToBowl()
	{
		bowler.PrepareToBowl( bowlerData );
	}

	public void ReadyToThrow( )
	{
		bowler.ReadyToThrow( );
	}

	public void EndOfGame( )
	{
		bowler.DetatchBall( );
		bowlerObject.SetActive( false );
	}

    public void ThrowVelocitySet(int velocity)
    {
        throwVelocities.Add(velocity);
    }

	public void TimeOutWarning( )
	{
		bowler.TimeOutWarning( );
	}

	public List<int> GetThrowVelocities( )
	{
		return throwVelocities;
	}

    public void SitReaction()
    {
        if(!isBowling)
        {
            bowler.PlaySitReaction();
        }
    }

    /// <summary>
    /// Shows the naked character only when the bonus is earned and a naked object exists, otherwise
    /// the normal one. SetBowlerScripts then points bowler at the scripts of the shown object.
    /// </summary>
    public void BowlerUp(Lane lane)
    {
        if(earnedNakedFrame && bowlerNakedObject != null)
        {
            bowlerObject.SetActive(false);
            bowlerNakedObject.SetActive(true);
            isBowlerNaked = true;
        }
        else
        {
            if(bowlerNakedObject != null)
            {
                bowlerNakedObject.SetActive(false);
            }

            bowlerObject.SetActive(true);
            isBowlerNaked = false;
        }

        SetBowlerScripts();

        isBowling = true;
    }

    /// <summary>
    /// Always returns to the normal character. The ball is detached from the current bowler first,
    /// then bowler is re-fetched from the normal object before it sits at the lane's seat for this
    /// bowler.
    /// </summary>
    public void BowlerSit(Lane lane)
    {
        bowler.DetatchBall();

        bowlerObject.SetActive(true);

        if (bowlerNakedObject != null)
        {
            bowlerNakedObject.SetActive(false);
        }

        bowler = bowlerObject.GetComponent<Bowler>();
        familyGuyCharacter = bowlerObject.GetComponent<FamilyGuyCharacter>();

        bowler.Sit(lane.GetSitPosition(bowlerData.Bowler), lane.GetSitRotation(bowlerData.Bowler));

        isBowlerNaked = false;
        isBowling = false;
    }

    public bool IsBowling()
    {
        return isBowling;
    }

    public bool IsBowlerNaked()
    {
        return isBowlerNaked;
    }

	public void ResetThrowCount( )
	{
		currentThrow = 0;
	}

	public void NextThrow( )
	{
		currentThrow++;
	}

	public List<ThrowResult> GetThrowResultsForFrame(  int frameNum )
	{
		return scoreSheet.GetThrowResultsForFrame( frameNum );
	}

	public int GetCurrentThrowNumber( )
	{
		return currentThrow;
	}

	/// <summary>
	/// Only the last frame can finish the game.
	/// </summary>
	public bool HasFinishedGame( int frameNum, bool isLastFrame )
	{
		bool hasFinished = false;

        if( isLastFrame && HasFinishedFrame( frameNum, isLastFrame ))
		{
			hasFinished = true;
		}

		return hasFinished;
	}

	public bool HasFinishedFrame( int frameNum, bool isLastFrame)
	{
		bool hasFinished = false;
		List<ThrowResult> throwResults = GetThrowResultsForFrame( frameNum );

		if ( isLastFrame )
		{
			// In the last frame, three throws always finish it, and two do when neither is a
			// strike and they make no spare; for example, 3 then 4 finishes, while a strike then 5
			// needs a third throw.
			if ( throwResults.Count == 3 || (throwResults.Count == 2 && !IsSpare( frameNum ) && !IsStrike( frameNum, 0 ) && !IsStrike( frameNum, 1 )) )
			{
				hasFinished = true;
			}
		}
		else if ( IsStrike( frameNum ) || IsSpare( frameNum ) || throwResults.Count == 2 )
		{
			hasFinished = true;
		}

		return hasFinished;
	}

	public BowlerData GetBowlerData( )
	{
		return bowlerData;
	}

	public Bowler GetBowler( )
	{
		return bowler;
	}

	public int GetHelperCount( HelperManager.HelperType helperType )
	{
		return helperCount[(int)helperType];
	}

	public void IncreaseHelperCount( HelperManager.HelperType helperType )
	{
		helperCount[(int)helperType]++;
	}

    public bool HasAdjustedHook()
    {
        return hasAdjustedHook;
    }

    /// <summary>
    /// Takes the Bowler and character components from whichever object is shown and applies the
    /// stored hook value to that bowler.
    /// </summary>
    private void SetBowlerScripts()
    {
        if (earnedNakedFrame && bowlerNakedObject != null)
        {
            bowler = bowlerNakedObject.GetComponent<Bowler>();
            familyGuyCharacter = bowlerNakedObject.GetComponent<FamilyGuyCharacter>();
        }
        else
        {
            bowler = bowlerObject.GetComponent<Bowler>();
            familyGuyCharacter = bowlerObject.GetComponent<FamilyGuyCharacter>();
        }
        bowler.SetHookValue(hookValue);
    }

    public void SetEarnedNakedBowl(bool hasEarned)
    {
        earnedNakedFrame = hasEarned;
    }

    /// <summary>
    /// Does nothing unless ticket dispensing is on and this is not an attract game. Integer
    /// division by ticketsPerTicket drops the remainder, while the audits and ticketsWon record the
    /// undivided amount.
    /// </summary>
    public void AddTickets(int ticketsToTally)
    {
        // dispense ticket
        if (Adjustables.dispenseTickets == 1 && !Settings.Instance.IsAttractGame())
        {
            int numTickets = ticketsToTally / Adjustables.ticketsPerTicket;
            // Random.Range with int arguments excludes the upper bound, so the slot is 0 or 1.
            int whichSlot = UnityEngine.Random.Range(0, 2);

            TicketManager ticketManager = GameObject.Find("AppManager").GetComponent<TicketManager>();

            // don't dispense more than 30 tickets at a time from one slot.
            if (numTickets <= 30)
            {
                ticketManager.Dispense(numTickets, whichSlot);
            }
            else
            {
                // For example, 45 tickets give 22 to slot 0 and 23 to slot 1.
                int numTicketsHalved = numTickets / 2;
                ticketManager.Dispense(numTicketsHalved, 0);
                ticketManager.Dispense(numTickets - numTicketsHalved, 1);
            }
            Audits.ticketsWon += (ulong)ticketsToTally;
            LifetimeAudits.ticketsWon += (ulong)ticketsToTally;
            ticketsWon += ticketsToTally;
        }
    }


    public int GetNumTicketsWon()
    {
        return ticketsWon;
    }

    public int GetRedPinFrame( )
    {
        return redPinFrame;
    }

    public void SetRedPinFrame( int frameToSet)
    {
        redPinFrame = frameToSet;
    }

    public int GetRedPinFrontCount( )
    {
        return redPinFrontCount;
    }

    public int HighScoreRank
    {
        get
        {
            return highScoreRank;
        }
        set
        {
            highScoreRank = value;
        }
    }

    public bool HasEarnedNakedBowl
    {
        get
        {
            return earnedNakedFrame;
        }
    }

    public int HookValue
    {
        get
        {
            return hookValue;
        }
        // Setting the value marks the hook adjusted and forwards it to the current bowler, so
        // StartGame must have run first; SetBowlerScripts applies it again after each swap.
        set
        {
            hookValue = value;
            hasAdjustedHook = true;

            bowler.SetHookValue( hookValue );
        }
    }

    public string Initials
    {
        get
        {
            return initials;
        }
        set
        {
            initials = value;
        }
    }

}
