/*
 * Builds the controller's pointer movement and button actions each frame from spinner channels on
 * IO board 0, the keyboard and the mouse axes. Spinner and arrow-key movement is added to the
 * mouse axes to form InputDeltaVector, whose direction is also stored as an angle.
 */
using UnityEngine;

public class IOMouseDevice : MonoBehaviour
{
	VirtualIOController controller;
	
	bool isActive;
	void Start()
    {
        DontDestroyOnLoad(this);
		// Start forces the device active, so an Activate(false) made before Start runs is
		// overwritten.
		isActive = true;
	}
	void Update()
    {
		if( (!isActive) || (controller == null) )
        {
			return;
		}
		// handle mouse here
		Vector3 mousedelta;

		// Spinner counts are scaled by 0.033 and X is negated, so a raw X of 30 gives -0.99.
		float deltax = -VeltaVoIO.SpinnerGetCurrentValue( 0, 8 ) * 0.033f;
		float deltay = VeltaVoIO.SpinnerGetCurrentValue( 0, 9 ) * 0.033f;

		mousedelta.x = deltax;
		mousedelta.y = deltay;

		if( Input.GetKey(KeyCode.UpArrow) )
        {
			// Arrow keys add a fixed 0.15 per frame, not scaled by frame time.
			mousedelta.y += 0.15f;
		}
		if( Input.GetKey(KeyCode.DownArrow) )
        {
			mousedelta.y -= 0.15f;
		}
		if( Input.GetKey(KeyCode.LeftArrow) )
        {
			controller.SetAction(VirtualIOController.GameActions.LEFT);
		}
		if( Input.GetKey(KeyCode.RightArrow) )
        {
			controller.SetAction(VirtualIOController.GameActions.RIGHT);
		}
		if( Input.GetKey(KeyCode.Return) )
        {
			controller.SetAction(VirtualIOController.GameActions.SELECT_DOWN);
		}
		if( Input.GetKey(KeyCode.S) )
        {
			controller.SetAction(VirtualIOController.GameActions.START_DOWN);
		}

		// Only one pressed-this-frame action fires per frame, and Space wins over Return, S and
		// the arrows.
		if( Input.GetKeyDown(KeyCode.Space) )
        {
			controller.SetAction(VirtualIOController.GameActions.PINS_DOWN);
		}
		else if( Input.GetKeyDown(KeyCode.Return) )
        {
			controller.SetAction(VirtualIOController.GameActions.SELECT_BUTTON);
		}
		else if( Input.GetKeyDown(KeyCode.S) )
        {
			controller.SetAction(VirtualIOController.GameActions.START_BUTTON);
		}
		else if( Input.GetKeyDown(KeyCode.LeftArrow) )
        {
			controller.SetAction(VirtualIOController.GameActions.LEFT_HIT);
		}
		else if( Input.GetKeyDown(KeyCode.RightArrow) )
        {
			controller.SetAction(VirtualIOController.GameActions.RIGHT_HIT);
		}
		else if( Input.GetKeyDown( KeyCode.T ) )
        {
			controller.SetAction(VirtualIOController.GameActions.ADJUSTABLES);
		}

		controller.InputDeltaVector = new Vector3( Input.GetAxis("Mouse X") + mousedelta.x,Input.GetAxis("Mouse Y") + mousedelta.y, 0.0f );
		// Atan2 gives -180 to 180 degrees, and a zero vector gives 0.
		controller.InputVectorAngle = Mathf.Atan2(controller.InputDeltaVector.y, controller.InputDeltaVector.x) * Mathf.Rad2Deg;
	}
	
	public void SetController( VirtualIOController cont )
    {
		controller = cont;
	}

	public void Activate( bool activate )
    {
		isActive = activate;
	}
}
