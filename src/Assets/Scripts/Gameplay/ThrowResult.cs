using System.Collections.Generic;

// One throw on a Scoresheet: the pins it knocked down and the pins left standing after it.
public class ThrowResult
{
	private int numPinsDown;
	private List<int> pinStatus;
	private bool redPinFront;

	public ThrowResult( int pinsDown, List<int> pinStatus, bool redPinFront )
	{
		numPinsDown = pinsDown;
		// Copies the caller's list so later edits to it cannot change this recorded throw; a null
		// list stays null rather than becoming empty.
		this.pinStatus = ( pinStatus != null ) ? new List<int>( pinStatus ) : null;
		this.redPinFront = redPinFront;
	}

	public int NumPinsDown
	{
		get
		{
			return numPinsDown;
		}
	}

	// Ten entries, index 0 = head pin: 1 standing, 0 down (Lane.GetPinStatus)
	public List<int> PinStatus
	{
		get
		{
			return pinStatus;
		}
	}

	public bool RedPinFront
	{
		get
		{
			return redPinFront;
		}
	}
}
