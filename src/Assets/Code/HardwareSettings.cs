using UnityEngine;

public class HardwareSettings : MonoBehaviour
{
    public const int NumIOBoards = 1;
    public const int CN8 = 8;
    public const int CN10 = 16;
    public const int CN13 = 0;
    public const int CN4 = 0;
    public const int CN5 = 8;

    public const int NUM_COIN_INPUTS = 3;   // Maximum number of coin inputs.  

    public static int CoinDoor;
    public static int Coin1 = 2;
    public static int Coin2 = 2;
    public static int Coin3 = 2;
    public static int Coin4 = 2;
    public static uint CoinInput1 = 2; // IO_INPUT_BIT_TICKET_1 Default value
    public static uint CoinInput2 = 2; // IO_INPUT_BIT_TICKET_1 Default value
    public static uint CoinInput3 = 2; // IO_INPUT_BIT_TICKET_1 Default value
    public static uint CoinInput4 = 2; // IO_INPUT_BIT_TICKET_1 Default value
    public static int MenuButton;
    public static int ServiceButton;
    public static int StartButton;
    public static int Meter1     = 0;
    public static int Meter2     = 1;
    public static int Meter1Index;
    public static int Meter2Index = 1;

	// Use this for initialization
	void Start ()
    {
        // Keeps the hardware settings object alive across scene loads.
        DontDestroyOnLoad( this );
    }

    static public bool IsLinked() 
    {
        // Each Is* check tests one bit of the same VeltaVoIO.GetFlags() word: 1 means linked, 2
        // NJ, 4 family mode, 8 home mode.
        return ( ( VeltaVoIO.GetFlags() & 1u ) != 0 );
    }

    static public bool IsNJ()
    {
        return ( ( VeltaVoIO.GetFlags() & 2u ) != 0 );
    }

    static public bool IsFamilyMode()
    {
        return ( ( VeltaVoIO.GetFlags() & 4u )  != 0 );
    }


    static public bool IsHomeMode()
    {
        return ( ( VeltaVoIO.GetFlags() & 8u )    != 0 );
    }

    /// <summary>
    /// Only meter numbers 1 and 2 map to an index (Meter1Index defaults to 0, Meter2Index to 1).
    /// Any other number returns -1, which callers must check before using it as an index.
    /// </summary>
    private static int GetMeterIndex(int toMeter)
    {
        int meterIndex = -1;

        switch (toMeter)
        {
            case ( 1 ):
                {
                    meterIndex = Meter1Index;
                }
                break;
            case ( 2 ):
                {
                    meterIndex = Meter2Index;
                }
                break;
            default:
                {
                    meterIndex = -1;
                }
                break;
        }

        return meterIndex;
    }
    
    /// <summary>
    /// In home mode no coin mechs, coin meters, ticket meters or spitters are defined. The spinner
    /// delay is set in every mode.
    /// </summary>
    static public void DefineGameHardware()
    {
        if ( ! IsHomeMode() )
        {
            // Coins
            VeltaVoIO.DefineCoinMech( 0, 0, 0, (uint)Adjustables.coin1, 0, 0 );
            VeltaVoIO.DefineCoinMech( 0, 1, 1, (uint)Adjustables.coin2, 0, 0 );

            // Dollar Bill Acceptor
            VeltaVoIO.DefineCoinMech( 0, 2, 2, (uint)Adjustables.dba, 0, 1);

            // DEFINE THE COIN METERS, a SINGLE Noisy mover and single 000 coin meter.
            VeltaVoIO.DefineCoinMeter( 0, 0, (uint)Adjustables.coin1, 0, 1 );  //Noisy Mover, 000 coin meter
            VeltaVoIO.DefineCoinMeter( 0, 1, (uint)Adjustables.dba, 1, 1 );  //Noisy Mover, 000 coin meter

            // DEFINE THE TICKET METERS
            VeltaVoIO.DefineTicketMeter( 0, 0, (int)IOBoardDevice.IO_Outputs.OUTPUT_TICKET_ECHO, (uint)Adjustables.echoTicketRunTime, (uint)Adjustables.echoTicketWaitTime );  // Echo Light
            // Both ticket meters drive the same echo output, so either spitter running lights it.
            VeltaVoIO.DefineTicketMeter( 0, 1, (int)IOBoardDevice.IO_Outputs.OUTPUT_TICKET_ECHO, (uint)Adjustables.echoTicketRunTime, (uint)Adjustables.echoTicketWaitTime );  // Echo Light

            // DEFINE THE TICKET SPITTERS
            VeltaVoIO.DefineTicketSpitter( 0, 0, (int)IOBoardDevice.IO_Inputs.SW_TICKET1, (uint)IOBoardDevice.IO_Outputs.OUTPUT_TICKET1, true, 0 );
            VeltaVoIO.DefineTicketSpitter( 0, 1, (int)IOBoardDevice.IO_Inputs.SW_TICKET2, (uint)IOBoardDevice.IO_Outputs.OUTPUT_TICKET2, true, 0 );

            // DEFINE THE TICKET GROUP
            VeltaVoIO.DefineTicketGroup( 0, 0, 0, 1 );
            VeltaVoIO.DefineTicketGroup( 0, 1, 1, 1 );   // spitter 2's own group: Dispense's spitter index is the group
        }

        // set the spinner delay to 20ms   
        VeltaVoIO.SpinnerUpdateDelay(0, 20); // Value in MS
    }

	// Update is called once per frame
	void Update () {
	    
	}
}
