/*
 * Turns controller stick movement into a bowling throw through a state machine advanced in Update.
 * On the approach the stick slides the bowler sideways or starts a backswing. The forward swing
 * then collects stick speeds, and once enough are gathered the throw animation plays.
 * ThrowBallCallback turns those speeds and the hook setting into the ball's launch velocity and
 * spin and passes them to Ball.Throw. PrepareToBowl places the bowler and attaches the ball to the
 * hand bone before a throw; other public methods seat, idle, warn or record the bowler for
 * replays.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Bowler : ReplayObject {

	const int ThrowVelSamples = 8;
	const float MaxThrowAngle = 135.0f;
	const float MinThrowAngle = 45.0f;
	const float MaxThrowVelX = 0.65f;
	const float MinThrowThreshold = 0.87f;
	const string ThrowBallAnimString = "ThrowBall";
	const string BackSwingAnimString = "BackSwing";
	public static readonly int straightHookIdx = 0;
    public static float ClampBowlerLeft = -0.55f;
    public static float ClampBowlerRight = 0.55f;
    /// <summary>
    /// ThrowBallCallback scales hook spin by |hookValue| / fullRightHookIdx, so a value of ±10
    /// gives full hook spin.
    /// </summary>
    public static readonly int fullLeftHookIdx = -10;
    public static readonly int fullRightHookIdx = 10;
    public static readonly float MaxThrowVelZ = 11.75f;
	public static readonly float MinThrowVelZ = 4.5f;
	
	enum State
	{
		ON_APPROACH = 0,
		BACKSWING,
		FORWARD_SWING,
		THROW,
		IDLE,
		TIME_OUT_ANIM,
		SITTING,
        NUM_BOWLER_STATES
	};

	State bowlerState = State.IDLE;
	Ball bowlingBall;
	int hookValue;
	VirtualIOController virtualController;
	Vector3 resetPosition;
	Quaternion resetRotation;

	List<float> throwVelocities;
	float throwVelocityX;

	Animation bowlerAnims;

	/// <summary>
	/// One hand-held ball rotation per Character value, indexed by that enum in PrepareToBowl, so
	/// the eight entries must stay in enum order.
	/// </summary>
	Vector3[] ballRotations = {
		new Vector3(255,  -92,  140),
		new Vector3(0,    110,   71),
		new Vector3(27,   -56,  105),
		new Vector3(-120,  60,  -40),
		new Vector3(-59,  -33,  133),
		new Vector3(280,  250,  150),
		new Vector3(227,  280,   66),
		new Vector3(187,  194,   45)
	};

    void Awake()
	{
		GameObject ballObject = GameObject.Find("BowlingBall");
		bowlingBall = (Ball)ballObject.GetComponent("Ball");

        GameObject inputObject = GameObject.Find("InputManager");
        InputManager inputManager = (InputManager)inputObject.GetComponent("InputManager");
        virtualController = inputManager.GetController();

		throwVelocities = new List<float>();
		bowlerAnims = GetComponent<Animation>();

		resetPosition = transform.position;
		resetRotation = transform.rotation;

		SetState(State.IDLE);
	}

	/// <summary>
	/// Only ON_APPROACH, BACKSWING, FORWARD_SWING and TIME_OUT_ANIM react to input here; the other
	/// states wait for a public method or the throw callback to change state.
	/// </summary>
	void Update()
	{
	    Vector2 deltaInputVec;

	    switch( bowlerState )
		{
		case State.ON_APPROACH:
	            float angle = virtualController.InputVectorAngle;
                deltaInputVec = virtualController.InputDeltaVector;
	            // Angles within 45 degrees of 0 or of ±180 steer: the bowler slides by stick x
	            // times 0.035 and is clamped to keep the held ball on the lane. A push harder than
	            // 0.87 at an angle between -45 and -135 starts the backswing instead.
	            if (deltaInputVec.magnitude != 0.0f)
	            {
	                //check if we're in the middle
	                if ((angle > -MinThrowAngle && angle < MinThrowAngle) || angle > MaxThrowAngle && angle <= 180 || angle < -MaxThrowAngle)
	                {
	                    float speed = 0.035f;
	                    transform.Translate(new Vector3(deltaInputVec.x * speed, 0, 0));
	                    ClampHorizontal();
	                }
	                else if (deltaInputVec.magnitude > MinThrowThreshold && angle < -MinThrowAngle && angle > -MaxThrowAngle)
	                {
	                    bowlerAnims[BackSwingAnimString].speed = 2.0f;
	                    bowlerAnims.CrossFade(BackSwingAnimString);

	                    EventManager.TriggerEvent(EventManager.EventID.START_BACKSWING);
	                    SetState(State.BACKSWING);
	                }
	            }
			break;
		case State.BACKSWING:
			// Waits for the backswing clip to finish, then empties the sample list so the forward
			// swing counts from zero.
			if( !bowlerAnims.IsPlaying( BackSwingAnimString ))
			{
				throwVelocities.Clear();
				EventManager.TriggerEvent( EventManager.EventID.COMPLETE_BACKSWING );
				SetState(State.FORWARD_SWING);
			}
			break;
		case State.FORWARD_SWING:
			if( virtualController.IsActionSet(VirtualIOController.GameActions.START_BUTTON) )
			{
				bowlerAnims.Play("Idle");
				throwVelocities.Clear();
				SetState(State.ON_APPROACH);
				EventManager.TriggerEvent( EventManager.EventID.RESET_BACKSWING );
			}
			else
			{
			    angle = virtualController.InputVectorAngle;
                deltaInputVec = virtualController.InputDeltaVector;
                // A frame counts when stick speed is at least 0.435 and its angle lies between 15
                // and 165. Any other frame empties the list, so eight qualifying frames in a row
                // are needed.
                if ( deltaInputVec.magnitude >= 0.435f && angle > 15 && angle < 165)
                {
                    throwVelocities.Add(deltaInputVec.magnitude);
                    if (throwVelocities.Count >= ThrowVelSamples)
                    {
                        // Sideways speed comes only from the final sample's x, scaled by 0.125
                        // when directional throwing is on, and ThrowBallCallback later clamps it
                        // to ±0.65. With the option off the throw goes straight.
                        throwVelocityX = 0.0f;
                        if (Adjustables.bowlerDirectionalThrow == 1)
                        {
                            float sideSpeed = 0.125f;
                            throwVelocityX = deltaInputVec.x * sideSpeed;
                        }

                        bowlerAnims[ThrowBallAnimString].speed = 2.5f;
                        bowlerAnims.Play(ThrowBallAnimString);
                        bowlerAnims.CrossFadeQueued("Idle", 0.5f);
                        SetState(State.THROW);
                    }
                }
                else
                {
                    throwVelocities.Clear();
                }
			}
			break;
		case State.THROW:
			//Wait for animation
			break;
		case State.TIME_OUT_ANIM:
			// Any stick movement during the warning blends to Idle. Once the warning clip stops
			// playing, control returns to the approach.
			if( bowlerAnims.IsPlaying( "TimesUp" ) )
			{
                if(virtualController.InputDeltaVector.magnitude > 0.0f)
                {
	                bowlerAnims.CrossFade("Idle", 0.5f);
	            }
			}
			else
			{
				SetState(State.ON_APPROACH);
			}
			break;
		case State.IDLE:
			break;
		case State.SITTING:
			//just wait for an external setIdle() to wake us up
			break;
		default:
			//Do nothing
			break;
		}
	}

	/// <summary>
	/// Ignored unless the bowler is in THROW. That state is reached only after eight samples, so
	/// the list is never empty here.
	/// </summary>
	public void ThrowBallCallback()
	{
		if( bowlerState != State.THROW ) return;
		
		//INPUT
		float vel_z = Mathf.Max(throwVelocities.ToArray());
		const float throwVelZScale = 4.01f;
		// Forward speed grows with the base-2 log of the fastest sample. A sample of 4 gives 2 *
		// 4.01 = 8.02. A sample of 2 gives 4.01, which is raised to the 4.5 minimum, and 8 gives
		// 12.03, which is cut to 11.75.
		float throwVelZ = Mathf.Log(vel_z, 2) * throwVelZScale;
		
		Vector3 throwVelocity = new Vector3(throwVelocityX, 0.0f, throwVelZ);
		if( throwVelocity.z < MinThrowVelZ ){ throwVelocity.z = MinThrowVelZ; }
		if( throwVelocity.z > MaxThrowVelZ ){ throwVelocity.z = MaxThrowVelZ; }

		if( throwVelocity.x > MaxThrowVelX ){ throwVelocity.x = MaxThrowVelX; }
		if( throwVelocity.x < -MaxThrowVelX ){ throwVelocity.x = -MaxThrowVelX; }
		
		float hookNoise = 170;
		float projMax = 50;
		float throwHookNoise = 1.5f;
		
		//INPUT
        Vector3 torqueVector = new Vector3(projMax, 0, 0);
        //default is forehand
        if (hookValue != straightHookIdx)
        {
            // Spin scales with ratio = |hookValue| / 10. For -5 the ratio is 0.5, giving x = 25, y
            // = -0.75 and z = 85; a positive value flips y and z, so +5 gives (25, 0.75, -85). A
            // straight throw keeps (50, 0, 0).
            int hookIdx = System.Math.Abs(hookValue);
            torqueVector.y = 1;

            torqueVector.x = ((1 - ((float)hookIdx / fullRightHookIdx)) * projMax);
            torqueVector.y = -(((float)hookIdx / fullRightHookIdx) * throwHookNoise);
            torqueVector.z = (((float)hookIdx / fullRightHookIdx) * hookNoise);

            if (hookValue > 0)
            {
                torqueVector.z = -torqueVector.z;
                torqueVector.y = -torqueVector.y;
            }
        }
		bowlingBall.Throw( throwVelocity, torqueVector );
		EventManager.TriggerEvent(EventManager.EventID.THROW_VELOCITY_SET, (int)(throwVelocity.z*100));
		throwVelocities.Clear();
		SetState(State.IDLE);
	}

	/// <summary>
	/// Restores the reset pose, resets the ball and parks it on the hand bone with the character's
	/// rotation. If no bone has that name, Attach returns early and the ball stays where Reset left
	/// it.
	/// </summary>
	public void PrepareToBowl( BowlerData bowlerInfo )
	{
		transform.position = resetPosition;
		transform.rotation = resetRotation;

		Transform handBone = SearchHierarchyForBone(transform, "BowlingBallHandBone");
		bowlingBall.Reset();
		bowlingBall.Attach( handBone, ballRotations[(int)bowlerInfo.Bowler] );

		Animation bowlerAnim = GetComponent<Animation>();
		bowlerAnim.Play( "Idle" );

        //Check the position of the ball relative to the bowler and set the bowler's position so the ball fits the lane left or right.
	    if (Adjustables.useLaneLeftRightMarker == 1)
	    {
            // Idle is sampled at its first frame so the hand, and the ball on it, sit in the idle
            // pose before measuring. Moving the bowler to x = -dist puts the ball at x = 0: a ball
            // 0.3 right of the bowler puts the bowler at -0.3.
            AnimationState idleState = bowlerAnim["Idle"];
            idleState.enabled = true;
            idleState.weight = 1.0f;
            idleState.normalizedTime = 0f;
            bowlerAnim.Sample();

            Vector3 ballPos = bowlingBall.transform.position;
            float dist = ballPos.x - transform.position.x;
            Vector3 newBowlerPos = new Vector3(-dist, resetPosition.y, resetPosition.z);
            transform.position = newBowlerPos;
	    }

	}

	public void PrepareForGame( GameObject bowlerObject )
	{
		hookValue = straightHookIdx;
	}

	public bool IsOnApproach()
	{
		return bowlerState == State.ON_APPROACH;
	}

	public bool IsTimeOutAnim()
	{
		return bowlerState == State.TIME_OUT_ANIM;
	}

	/// Functions that have direct affect on state
	Transform SearchHierarchyForBone( Transform current, string name )
	{
		// A depth-first search that checks each node before its children and returns the first
		// match, or null if no transform has that name.
		if( current.name == name ) return current;
		
		for( int childidx=0; childidx < current.childCount; childidx++ )
		{
			Transform found = SearchHierarchyForBone( current.GetChild(childidx), name );
			if( found != null ){ return found; }
		}
		return null;
	}

	public void ReadyToThrow()
	{
		SetState( State.ON_APPROACH );
	}

	public void SetIdle()
	{
		SetState( State.IDLE );
	}

	public void DetatchBall()
	{
		if (bowlingBall != null)
		{
			bowlingBall.Detach();
		}
	}

	/// <summary>
	/// Keeps the held ball within [-0.55, 0.55] by moving the bowler while keeping the ball's
	/// offset. For example, a bowler at 0.5 holding the ball 0.2 to the right has the ball at 0.7,
	/// so the bowler moves to 0.55 - 0.2 = 0.35.
	/// </summary>
	void ClampHorizontal()
	{
		Vector3 ballPos = bowlingBall.transform.position;
		float diff = ballPos.x - transform.position.x;
		
		Vector3 newPos = new Vector3(0, transform.position.y, transform.position.z); 
		
		if( ballPos.x < ClampBowlerLeft )
		{
			newPos.x = ClampBowlerLeft - diff; 
			transform.position = newPos;
		}
		else if( ballPos.x > ClampBowlerRight )
		{
			newPos.x = ClampBowlerRight- diff; 
			transform.position = newPos;
		}
	}

	public void Build( string resourceFileName )
	{
		GameObject model = (GameObject) Instantiate( Resources.Load(resourceFileName), transform.position, transform.rotation );
		Transform modelTransform = model.transform;
		modelTransform.transform.SetParent( transform, false );
		modelTransform.position = transform.position;
	}

	void SetState( State newState )
	{
		bowlerState = newState;
	}

	public bool IsThrowingAnimation()
	{
        Animation bowlerAnim = GetComponent<Animation>();
        return bowlerAnim.IsPlaying(ThrowBallAnimString) || bowlerAnim.IsPlaying(BackSwingAnimString);
	}

	/// <summary>
	/// Seats the bowler at a world point facing yRot, using SitIdle if the model has it and Idle
	/// otherwise. The SITTING state keeps Update inactive and stops EndReplay from moving the
	/// bowler.
	/// </summary>
	public virtual void Sit( Vector3 sitWorldPosition, float yRot )
	{
		Animation bowlerAnim = GetComponent<Animation>();

		transform.position = sitWorldPosition;
		transform.localEulerAngles = new Vector3(0.0f, yRot, 0.0f);

		bool hasSitIdle = false;
		foreach (AnimationState animState in bowlerAnim)
		{
		    if (animState.name == "SitIdle")
		    {
		        hasSitIdle = true;
		        break;
		    }
		}

		if (hasSitIdle)
		{
            bowlerAnim.Play("SitIdle");
		}
		else
		{
            bowlerAnim.Play("Idle");
		}
		SetState( State.SITTING );
	}

	public void PlaySitReaction()
	{
	    const int minSitReactionIdx = 1;
	    const int maxSitReactionIdx = 3;

		//play one of the reactions and then return to "sit" animation state
		int reactionIdx = UnityEngine.Random.Range(minSitReactionIdx, maxSitReactionIdx + 1);
		string sitString = string.Format("SitReact{0}", reactionIdx);
		Animation bowlerAnim = GetComponent<Animation>();

        foreach (AnimationState animState in bowlerAnim)
	    {
	        if (animState.name == sitString)
	        {
	            bowlerAnim.CrossFade(sitString, 0.3f);
	            bowlerAnim.CrossFadeQueued("SitIdle", 0.3f, QueueMode.CompleteOthers);
	            break;
	        }
	    }
	}

	public void TimeOutWarning()
	{
		if( IsOnApproach() )
		{
			bowlerAnims.CrossFade( "TimesUp", 0.3f );
			bowlerAnims.CrossFadeQueued("Idle", 0.3f);
			SetState( State.TIME_OUT_ANIM );
		}
	}

    public void ResetBlendShapes()
    {
        //Find the blend shapes and set them to 0
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (child != null)
            {
                SkinnedMeshRenderer smr = child.GetComponent<SkinnedMeshRenderer>();

                //only bother checking the blend shapes if we actually have a mesh renderer
                if (smr)
                {
                    // Get the mesh
                    Mesh mesh = smr.sharedMesh;

                    // Get the number of blend shapes
                    int nBlendShapeCount = mesh.blendShapeCount;

                    // Set each blend shape weight to 0
                    for (int i = 0; i < nBlendShapeCount; i++)
                    {
                        smr.SetBlendShapeWeight(i, 0.0f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Setting speed to 0 freezes the recorded clip at its recorded time, so each replay frame
    /// shows a still pose. Frames with an empty clip name leave the animation unchanged.
    /// </summary>
    public override void SetReplayData(ReplayData data)
    {
        Animation bowlerAnim = GetComponent<Animation>();
        if (data.AnimPlaying != string.Empty)
        {
            bowlerAnim[data.AnimPlaying].time = data.AnimTime;
            bowlerAnim[data.AnimPlaying].speed = 0.0f;
            bowlerAnim.Play(data.AnimPlaying);
        }
    }

    public override ReplayData GetReplayData()
    {
        // Only backswing and throw clips are recorded; otherwise the name stays empty, and
        // SetReplayData skips it.
        float animTime = 0.0f;
        string animPlaying = string.Empty;
        Animation bowlerAnim = GetComponent<Animation>();
        if(bowlerAnim.IsPlaying(BackSwingAnimString))
        {
            animTime = bowlerAnim[BackSwingAnimString].time;
            animPlaying = BackSwingAnimString;
        }
        else if(bowlerAnim.IsPlaying(ThrowBallAnimString))
        {
            animTime = bowlerAnim[ThrowBallAnimString].time;
            animPlaying = ThrowBallAnimString;
        }

        ReplayData replayData = new ReplayData(this.transform.position, this.transform.rotation, animTime, animPlaying);
        return replayData;
    }

    public override void StartReplay()
    {
        
    }

    public override void EndReplay()
    {
        if (bowlerState != State.SITTING)
        {
            transform.position = resetPosition;
            transform.rotation = resetRotation;
            Animation bowlerAnim = GetComponent<Animation>();
            bowlerAnim.Play("Idle");
        }
    }

    protected override void SetId()
    {
        identifier = "BOWLER";
    }

    public void SetHookValue(int hookVal)
    {
        hookValue = hookVal;
    }
}
