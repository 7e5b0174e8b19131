/*
 * Drives an input test screen: each frame while active, it lights a UI image for each button
 * action the virtual controller reports. It turns the coin, bill, service-credit and test-switch
 * labels red while their IO board bits are set. It also shows the trackball direction as lit
 * arrows, with a 0–100 strength for each cardinal side. Start finds every UI piece by child name
 * and builds one SwitchTestButton per button; Update does nothing until Activate sets isActive.
 * Holding LEFT, RIGHT and START_BUTTON together ends the test by clearing isActive, which callers
 * read through IsActive.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SwitchTestScreen : MonoBehaviour
{
	/// <summary>
	/// Input delta magnitude that maps to a strength of 100, with larger magnitudes clamped; a
	/// magnitude of 3 gives 3 * 100 / 7.5 = 40.
	/// </summary>
	const float  MaxTrackballVel                = 7.5f;


	/// <summary>
	/// Pairs one on-screen image with a controller action and, for the two select buttons, an IO
	/// board input bit; Update makes the image follow that input each frame.
	/// </summary>
	class SwitchTestButton
	{
		UIBlinkingImage button;
		VirtualIOController.GameActions  controllerAction;
		/// <summary>
		/// Zero means no IO board bit is tied to this button, so only the controller action drives
		/// it.
		/// </summary>
		uint ioBoardInput;

		public SwitchTestButton (UIBlinkingImage buttonImage, VirtualIOController.GameActions action, uint ioInput = 0)
		{
			button              = buttonImage;
			controllerAction    = action;
			ioBoardInput        = ioInput;

			// Starts dark, so the image lights only once input is seen.
			button.SetOff();
		}

		public void Update(VirtualIOController controller)
		{
			// The image is switched only when its state differs, so an unchanged input makes no
			// SetOn or SetOff call.
			if (controller.IsActionSet( controllerAction ) ) 
			{
				if (!button.IsOn()) 
				{
					button.SetOn();
				}
			} 
			else if (button.IsOn()) 
			{
				button.SetOff();
			}


			// Input state 0 is read as a bit mask of IO board switches.
			uint curInput = VeltaVoIO.InputState(0);
			// Both select buttons share SELECT_DOWN, so the raw IO bit overrides the controller
			// result above and each image shows its own switch; with only SW_SELECT2 set, the
			// first select image ends off and the second on.
			if (controllerAction == VirtualIOController.GameActions.SELECT_DOWN) 
			{
				if( ioBoardInput == (uint)IOBoardDevice.IO_Inputs.SW_SELECT )
				{
					if( (curInput & (uint)IOBoardDevice.IO_Inputs.SW_SELECT) > 0)
						button.SetOn();
					else
						button.SetOff();

				}

				if( ioBoardInput == (uint)IOBoardDevice.IO_Inputs.SW_SELECT2 )
				{
					if( (curInput & (uint)IOBoardDevice.IO_Inputs.SW_SELECT2) > 0)
						button.SetOn();
					else
						button.SetOff();
				}
			}
		}

		public uint IOBoardInput
		{
			get
			{
				return ioBoardInput;
			}
		}

	}

	/// <summary>
	/// One entry per tested button, updated in list order each frame.
	/// </summary>
	List<SwitchTestButton>      buttons;

	/// <summary>
	/// Gates Update; false until Activate, and false again after the exit combo or DeActivate.
	/// </summary>
	bool isActive;
	VirtualIOController			controller;

	UIBlinkingImage             trackballArrowUp;
	UIBlinkingImage             trackballArrowUpRight;
	UIBlinkingImage             trackballArrowRight;
	UIBlinkingImage             trackballArrowDownRight;
	UIBlinkingImage             trackballArrowDown;
	UIBlinkingImage             trackballArrowDownLeft;
	UIBlinkingImage             trackballArrowLeft;
	UIBlinkingImage             trackballArrowUpLeft;

	Text                        trackballValUp;
	Text                        trackballValDown;
	Text                        trackballValLeft;
	Text                        trackballValRight;

	/// <summary>
	/// Left unassigned in home mode, where the labels are blanked instead; Update checks IsHomeMode
	/// before touching them.
	/// </summary>
	Text                        coin1Text;
	Text                        coin2Text;
	Text                        dba1Text;
	Text                        testText;
	Text                        serviceCreditText;

	// Use this for initialization
	void Start () 
	{
		isActive = false;

		InputManager unityInput = GameObject.Find( "InputManager" ).GetComponent<InputManager>();
		if (unityInput != null)
		{
			controller = unityInput.GetController();
		}


		buttons = new List<SwitchTestButton>();

		UIBlinkingImage btn;
		SwitchTestButton switchTestButton;

		// Each button image lives at <Name>/Button under this object; only the two select buttons
		// carry an IO bit.
		btn = transform.Find( "LeftButton" ).transform.Find( "Button" ).GetComponent<UIBlinkingImage>();
		switchTestButton = new SwitchTestButton( btn, VirtualIOController.GameActions.LEFT, 0);
		buttons.Add( switchTestButton );

		btn = transform.Find( "RightButton" ).transform.Find( "Button" ).GetComponent<UIBlinkingImage>();
		switchTestButton = new SwitchTestButton( btn, VirtualIOController.GameActions.RIGHT, 0);
		buttons.Add( switchTestButton );

		btn = transform.Find( "SelectButton" ).transform.Find( "Button" ).GetComponent<UIBlinkingImage>();
		switchTestButton = new SwitchTestButton( btn, VirtualIOController.GameActions.SELECT_DOWN, (uint)IOBoardDevice.IO_Inputs.SW_SELECT );
		buttons.Add( switchTestButton );

		btn = transform.Find( "SelectButton2" ).transform.Find( "Button" ).GetComponent<UIBlinkingImage>();
		switchTestButton = new SwitchTestButton( btn, VirtualIOController.GameActions.SELECT_DOWN, (uint)IOBoardDevice.IO_Inputs.SW_SELECT2 );
		buttons.Add( switchTestButton );

		btn = transform.Find( "StartButton" ).transform.Find( "Button" ).GetComponent<UIBlinkingImage>();
		switchTestButton = new SwitchTestButton( btn, VirtualIOController.GameActions.START_DOWN, 0 );
		buttons.Add( switchTestButton );



		GameObject trackball = transform.Find( "Trackball" ).gameObject;

		trackballArrowUp            = trackball.transform.Find( "ArrowUp" ).GetComponent<UIBlinkingImage>();
		trackballArrowUpRight       = trackball.transform.Find( "ArrowUpRight" ).GetComponent<UIBlinkingImage>();
		trackballArrowRight         = trackball.transform.Find( "ArrowRight" ).GetComponent<UIBlinkingImage>();
		trackballArrowDownRight     = trackball.transform.Find( "ArrowDownRight" ).GetComponent<UIBlinkingImage>();
		trackballArrowDown          = trackball.transform.Find( "ArrowDown" ).GetComponent<UIBlinkingImage>();
		trackballArrowDownLeft      = trackball.transform.Find( "ArrowDownLeft" ).GetComponent<UIBlinkingImage>();
		trackballArrowLeft          = trackball.transform.Find( "ArrowLeft" ).GetComponent<UIBlinkingImage>();
		trackballArrowUpLeft        = trackball.transform.Find( "ArrowUpLeft" ).GetComponent<UIBlinkingImage>();

		trackballValUp              = trackball.transform.Find("TrackballValueUp").transform.Find("Cur").gameObject.GetComponent<Text>();
		trackballValDown            = trackball.transform.Find("TrackballValueDown").transform.Find("Cur").gameObject.GetComponent<Text>();
		trackballValLeft            = trackball.transform.Find("TrackballValueLeft").transform.Find("Cur").gameObject.GetComponent<Text>();
		trackballValRight           = trackball.transform.Find("TrackballValueRight").transform.Find("Cur").gameObject.GetComponent<Text>();


        // In home mode the coin, bill and service labels are blanked and never recolored.
        if (HardwareSettings.IsHomeMode())
        {
            transform.Find("Coin1").GetComponent<Text>().text = string.Empty;
            transform.Find("Coin2").GetComponent<Text>().text = string.Empty;
            transform.Find("Bill1").GetComponent<Text>().text = string.Empty;
            transform.Find("ServiceTest").GetComponent<Text>().text = string.Empty;
        }
        else
        {
            coin1Text = transform.Find("Coin1").GetComponent<Text>();
            coin2Text = transform.Find("Coin2").GetComponent<Text>();
            dba1Text = transform.Find("Bill1").GetComponent<Text>();
            serviceCreditText = transform.Find("ServiceTest").GetComponent<Text>();
        }

        testText = transform.Find("Test").GetComponent<Text>();



		controller.Clear();
	}

	// Update is called once per frame
	void Update () 
	{
		if ((controller == null) || !isActive)
		{
			return;
		}

		// The exit combo clears isActive before any display update, and the controller is not
		// cleared on this frame.
		if( controller.IsActionSet( VirtualIOController.GameActions.LEFT ) &&
			controller.IsActionSet( VirtualIOController.GameActions.RIGHT ) &&
			controller.IsActionSet( VirtualIOController.GameActions.START_BUTTON ) )
		{
			isActive = false;
			return;
		}

		foreach( SwitchTestButton switchTestButton in buttons )
		{
			switchTestButton.Update( controller );
		}


        // Labels are reset to white every frame and turned red below only for bits set now, so a
        // label stays red only while its switch is closed.
        if (!HardwareSettings.IsHomeMode())
        {
            coin1Text.color = Color.white;
            coin2Text.color = Color.white;
            dba1Text.color = Color.white;
            serviceCreditText.color = Color.white;
        }

        testText.color = Color.white;

		uint curInput = VeltaVoIO.InputState(0);

        if (!HardwareSettings.IsHomeMode())
        {
            if ((curInput & (uint)IOBoardDevice.IO_Inputs.SW_COIN1) > 0)
                coin1Text.color = Color.red;

            if ((curInput & (uint)IOBoardDevice.IO_Inputs.SW_COIN2) > 0)
                coin2Text.color = Color.red;

            if ((curInput & (uint)IOBoardDevice.IO_Inputs.SW_DBA) > 0)
                dba1Text.color = Color.red;

            if ((curInput & (uint)IOBoardDevice.IO_Inputs.SW_SERVICECREDIT) > 0)
                serviceCreditText.color = Color.red;
        }

        if ((curInput & (uint)IOBoardDevice.IO_Inputs.SW_ADJUSTABLES) > 0)
            testText.color = Color.red;


		Vector3 inputVector = controller.InputDeltaVector;

		// All arrows go dark each frame, so only the arrows for the current direction stay lit.
		trackballArrowUp.SetOff         ();
		trackballArrowUpRight.SetOff    ();
		trackballArrowRight.SetOff      ();
		trackballArrowDownRight.SetOff  ();
		trackballArrowDown.SetOff       ();
		trackballArrowDownLeft.SetOff   ();
		trackballArrowLeft.SetOff       ();
		trackballArrowUpLeft.SetOff     ();

		if (inputVector.magnitude > 0)
		{
			float angle = controller.InputVectorAngle;
			// Strength is a percentage of MaxTrackballVel truncated to an int: a magnitude of 9
			// gives 120, which is clamped to 100.
			int strength = (int) (inputVector.magnitude * 100 / MaxTrackballVel);
			if (strength > 100) 
			{
				strength = 100;
			}

			// Cardinal arrows cover 90-degree sectors centred on 90, 0, -90 and 180 degrees, and
			// only they show a strength value; the other sides read 0.
			if (angle > 45 && angle <= 135) 
			{
				trackballArrowUp.SetOn();
				trackballValUp.text = strength.ToString();
			} 
			else
			{
				trackballValUp.text = "0";
			}

			// Diagonal arrows cover overlapping 90-degree sectors, so two arrows light together:
			// at 60 degrees Up and UpRight are on, and only the up value shows the strength.
			if (angle < 90 && angle >= 0) 
			{
				trackballArrowUpRight.SetOn();
			}

			if (angle < 45 && angle >= -45) 
			{
				trackballArrowRight.SetOn();
				trackballValRight.text = strength.ToString();
			}
			else
			{
				trackballValRight.text = "0";
			}

			if (angle < 0 && angle >= -90) 
			{
				trackballArrowDownRight.SetOn();
			}

			if (angle < -45 && angle >= -135) 
			{
				trackballArrowDown.SetOn();
				trackballValDown.text = strength.ToString();
			}
			else
			{
				trackballValDown.text = "0";
			}

			if (angle < -90 && angle >= -180) 
			{
				trackballArrowDownLeft.SetOn();
			}

			// Left spans the wrap at 180/-180, so it is tested as two ranges.
			if ((angle < -135 && angle >= -180) || (angle > 135 && angle <= 180)) 
			{
				trackballArrowLeft.SetOn();
				trackballValLeft.text = strength.ToString();
			}
			else
			{
				trackballValLeft.text = "0";
			}

			if (angle < 180 && angle >= 90) 
			{
				trackballArrowUpLeft.SetOn();
			}
		}
		else
		{
			// With no movement this frame, every strength reads 0.
			trackballValUp.text = "0";
			trackballValDown.text = "0";
			trackballValLeft.text = "0";
			trackballValRight.text = "0";
		}
	
		// Cleared after all reads, as in Start and Activate, so the next frame starts from a
		// cleared controller.
		controller.Clear();
	}

	/// <summary>
	/// Shows the screen, fetches the controller if it is still null, clears it and sets isActive so
	/// that Update begins processing.
	/// </summary>
	public  void		Activate()
	{
		this.gameObject.SetActive( true );

		if (controller == null) 
		{
			InputManager unityInput = (InputManager) GameObject.Find( "InputManager" ).GetComponent("InputManager");
			controller = unityInput.GetController();
		}

		controller.Clear();
		isActive    = true;
	}

	public void DeActivate()
	{
		isActive    = false;
		this.gameObject.SetActive( false );
	}

	public bool IsActive()
	{
		return isActive;
	}

}
