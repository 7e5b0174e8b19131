/*
 * Reads IO board 0 each frame and turns switches into actions on the VirtualIOController supplied
 * through SetController. Held switches from the state word each set their own action, so several
 * actions can be set in one frame. One-shot bits set at most one action per frame, chosen in a
 * fixed priority order. The two enums hold the board's switch bit masks and the output numbers
 * used when hardware is defined.
 */
using UnityEngine;

public class IOBoardDevice : MonoBehaviour
{
    /// <summary>
    /// Each value is one bit, tested with &amp; against the words read from board 0.
    /// </summary>
    public enum IO_Inputs
    {
        SW_COIN1						= 0x00001,
        SW_COIN2						= 0x00002,	//!< Coin2
        SW_DBA							= 0x00004,	//!< Bills
        SW_SERVICECREDIT				= 0x00008,	//!< Not used.
        SW_ADJUSTABLES					= 0x00040,
        SW_SELECT2						= 0x00100,  //! FIRE BUTTON TOP OF STICK
        SW_LEFT                         = 0x00200,
        SW_START						= 0x00400,
        SW_RIGHT                        = 0x00800,
        SW_SELECT						= 0x01000,
        SW_TICKET1						= 0x10000,
        SW_TICKET2						= 0x20000,
        SW_CARD_DISP_READY				= 0x80000,
        SW_CARD_DISP_EMPTY				= 0x100000,
        SW_CARD_DISP_JAMMED				= 0x200000
    };

    /// <summary>
    /// Outputs are numbers rather than bit masks: 0 to 15 run in sequence, and the two ticket
    /// outputs sit at 30 and 31.
    /// </summary>
    public enum IO_Outputs
    {
        //Top Level Outputs
        OUTPUT_COIN_METER1      = 0,     //Preset Meter #1
		OUTPUT_COIN_METER2		= 1,     //Preset Meter #2
		OUTPUT_CABINET_PIN1     = 2,     //Cabinet pins can be used to control panel lighting or switch material
		OUTPUT_CABINET_PIN2     = 3,

		OUTPUT_CARD_DISP_VEND   = 4,
		OUTPUT_CARD_DISP_RESET  = 5,

		OUTPUT_COINLOCKOUT	    = 6,
		OUTPUT_BILLLOCKOUT	    = 7,

        //Panel Lights
        OUTPUT_PANEL_ARROW_LEFT3 = 8,
        OUTPUT_PANEL_ARROW_LEFT2 = 9,
        OUTPUT_PANEL_ARROW_LEFT1 = 10,
        OUTPUT_PANEL_ARROW_CENTER = 11,
        OUTPUT_PANEL_ARROW_RIGHT1 = 12,
        OUTPUT_PANEL_ARROW_RIGHT2 = 13,
        OUTPUT_PANEL_ARROW_RIGHT3 = 14,

        //Ticket Echo Light
        OUTPUT_TICKET_ECHO		= 15,     //Lights when tickets are being dispensed

		OUTPUT_TICKET1			= 30,     //notification bits for hardware tickets
		OUTPUT_TICKET2			= 31
    };

	protected VirtualIOController controller;
	
	void Start()
    {
        DontDestroyOnLoad(this);
	}

	void Update()
    {
        // With no controller set, the board is not read at all in that frame.
        if(controller == null)
        {
			return;
		}

        // Each bit set in this state word fires its held action independently of the others.
        uint inputs = VeltaVoIO.InputState( 0 );

        // Right Side Panel
        if ( ( inputs & (uint)IO_Inputs.SW_RIGHT ) > 0 )
        {
            controller.SetAction(VirtualIOController.GameActions.RIGHT);
        }

        if ( ( inputs & (uint)IO_Inputs.SW_LEFT ) > 0)
        {
            controller.SetAction(VirtualIOController.GameActions.LEFT);
        }

        if ( ( inputs & (uint)IO_Inputs.SW_SELECT ) > 0)
        {
            controller.SetAction(VirtualIOController.GameActions.SELECT_DOWN);
        }

        // Top body of stick button
        if ( ( inputs & (uint)IO_Inputs.SW_SELECT2 ) > 0)
        {
            // SELECT2 sets the same action as SELECT, so either switch counts as select.
            controller.SetAction(VirtualIOController.GameActions.SELECT_DOWN);
        }

        if ( ( inputs & (uint)IO_Inputs.SW_START ) > 0)
        {
            controller.SetAction(VirtualIOController.GameActions.START_DOWN);
        }

        // This else-if chain fires only the first match. If START and RIGHT arrive in the same
        // frame, only START_BUTTON is set.
        uint oneShots = VeltaVoIO.Inputs( 0 );

        if ( ( oneShots & (uint)IO_Inputs.SW_START ) > 0)
        {
            controller.SetAction(VirtualIOController.GameActions.START_BUTTON);
        }
        else if ( ( oneShots & (uint)IO_Inputs.SW_RIGHT ) > 0)
        {
            controller.SetAction(VirtualIOController.GameActions.RIGHT_HIT);
        }
        else if ( ( oneShots & (uint)IO_Inputs.SW_LEFT ) > 0)
        {
            controller.SetAction(VirtualIOController.GameActions.LEFT_HIT);
        }
        else if ( ( oneShots & (uint)IO_Inputs.SW_SELECT ) > 0)
        {
            controller.SetAction(VirtualIOController.GameActions.SELECT_BUTTON);
        }
        else if( ( oneShots & (uint)IO_Inputs.SW_SELECT2 ) > 0)
        {
            controller.SetAction(VirtualIOController.GameActions.SELECT_BUTTON);
        }
        else if( ( oneShots & (uint)IO_Inputs.SW_ADJUSTABLES ) > 0)
        {
            // ADJUSTABLES is last in the order, so it fires only when no other one-shot bit is
            // set.
            controller.SetAction(VirtualIOController.GameActions.ADJUSTABLES);
        }
    }
	
	public void SetController(VirtualIOController cont)
    {
		controller = cont;
	}
}
