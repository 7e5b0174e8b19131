/*
 * Holds a bit set of game actions and a trackball motion vector that other code writes and reads.
 * Actions combine by OR, and the vector setters ignore writes while Settings reports an attract
 * game, although TrackballMove writes regardless.
 */
using System;
using UnityEngine;

public class VirtualIOController
{
	[Flags]
	public enum GameActions
	{
        NO_ACTION = 0,
		START_BUTTON = 1,
		SELECT_BUTTON = 2,
		LEFT = 4,
		RIGHT = 8,
		RESET = 16,
		LEFT_HIT = 32,
		RIGHT_HIT = 64,
		ADJUSTABLES = 128,
		PINS_DOWN = 256,
		SELECT_DOWN = 512,
		START_DOWN = 1024
	}

	private VirtualIOController.GameActions gameAction;

	private Vector3 inputVector;

	private float inputVectorAngle;


	// sets the desired bit
	public void SetAction(VirtualIOController.GameActions action)
	{
        // OR-ing NO_ACTION (0) would change nothing, so it is treated as a request to clear every
        // bit.
        if ( action == VirtualIOController.GameActions.NO_ACTION)
        {
            Clear();
        }
        else
        {
    		this.gameAction |= action;
        }
	}

	// clears all bits
	public void Clear()
	{
		this.gameAction = VirtualIOController.GameActions.NO_ACTION;
	}

	// clears the bit
	public void ClearAction(VirtualIOController.GameActions action)
	{
		this.gameAction &= ~action;
	}

	// is the bit set?
	public bool IsActionSet(VirtualIOController.GameActions action)
	{
		// True if any of the given bits is set; NO_ACTION always gives false.
		return (this.gameAction & action) != VirtualIOController.GameActions.NO_ACTION ? true : false;
	}

	public void TrackballMove(float directionAngle, float velocity)
	{
		this.inputVectorAngle = directionAngle;
		// The angle is in degrees and is converted to radians for Mathf. For example, 90 degrees
		// at velocity 2 gives x near 0 and y of 2. z is left unchanged.
		this.inputVector.x = Mathf.Cos(directionAngle * 0.0174532924f) * velocity;
		this.inputVector.y = Mathf.Sin(directionAngle * 0.0174532924f) * velocity;
	}

    public Vector3 InputDeltaVector
    {
    get
    {
        return this.inputVector;
    }
    set
    {
        if ( !Settings.Instance.IsAttractGame() )
        {
            this.inputVector = value;
        }
    }
    }

    public float InputVectorAngle
    {
        get 
        {
            return this.inputVectorAngle;
        }
        set 
        {
            if ( !Settings.Instance.IsAttractGame() )
            {
                this.inputVectorAngle = value;
            }
        }
    }

	// returns the current bitflags
	public int GetGameAction()
	{
		// For example, START_BUTTON with LEFT set returns 5.
		return (int)this.gameAction;
	}
}
