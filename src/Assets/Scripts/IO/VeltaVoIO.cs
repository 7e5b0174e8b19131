/*
 * Wraps a native I/O library for a single board. The extern declarations bind its entry points,
 * and the public static methods expose them to game code, mostly as direct pass-throughs. Start
 * runs once on this persistent component: it reads the security flags, starts the native threads
 * and creates the board array. Update then polls each frame and caches connection state, identity
 * strings, raw inputs, newly pressed inputs and outputs in the shared static boards array, which
 * the accessor methods read. Coin handling adds a boot-time credit pool from Audits on top of
 * three native coin mechanisms, and OnDestroy stops the native threads.
 */
using UnityEngine;
using System;
using System.Text;
using System.Runtime.InteropServices;


public class VeltaVoIO : MonoBehaviour
{

    /// <summary>
    /// MESSAGE_SIZE caps outgoing comm messages at 16 characters and sizes the receive buffer;
    /// DefineCommLink defaults to the same 16.
    /// </summary>
    public enum IO_MessageSizes
    {
        MESSAGE_SIZE= 16,
        MAX_MESSAGE_SIZE = 1024,
    }


	/// <summary>
	/// Every entry point below binds to the native library named veltavoio; the default parameter
	/// values written here apply only to calls made from this class.
	/// </summary>
	[DllImport("veltavoio")]
	static extern void IO_StartThreads( int isPrimary = 1 );

	[DllImport("veltavoio")]
	static extern void IO_EndThread( );

	[DllImport("veltavoio")]
	static extern bool IO_IsConnected( uint board );

	[DllImport("veltavoio")]
	static extern int IO_GetSerialNumber( uint board );

	[DllImport("veltavoio")]
	static extern void IO_GetVersion( uint board, StringBuilder version);

	[DllImport("veltavoio")]
	static extern void IO_GetHWVersion( uint board, StringBuilder version );

	[DllImport("veltavoio")]
	static extern void IO_GetDeviceInfo( uint board, StringBuilder version );

	/// <summary>
	/// flags is passed by reference, so the native side can write into flagBytes, which GetFlags
	/// later returns.
	/// </summary>
	[DllImport("veltavoio")]
	static extern bool IO_IsSecure( byte[] source,ref uint flags );

	[DllImport("veltavoio")]
	static extern uint IO_GetInputState( uint board );

	[DllImport("veltavoio")]
	static extern void IO_DefineCoinMech( uint board, uint idx, uint ioInput, uint centsPerCoin, uint cashAvailable, int meter );

	[DllImport("veltavoio")]
	static extern void IO_DefineCoinMeter( uint board, uint idx, uint centsPerCoin, int meterChannel=-1, uint meterClicksPerCoin=1 );

	[DllImport("veltavoio")]
	static extern uint IO_NewCoinCount( uint board, int idx = -1 );

	[DllImport("veltavoio")]
	static extern void IO_ClickCoinMeter( uint board, int idx, int count );

	[DllImport("veltavoio")]
	static extern uint IO_CashAvailable( uint board, int idx = -1 );

	[DllImport("veltavoio")]
	static extern bool IO_UseCash( uint board, uint count, int idx = -1 );

	[DllImport("veltavoio")]
	static extern uint IO_CashAvailableRange( uint board, uint startidx, uint count);

	[DllImport("veltavoio")]
	static extern bool IO_UseCashRange( uint board, uint cashAmount, uint idx, uint count);

	[DllImport("veltavoio")]
	static extern void IO_DefineTicketMeter( uint board, uint meterIndex, int output, uint duration = 30, uint delay = 30 );

	[DllImport("veltavoio")]
	static extern void IO_DefineTicketSpitter( uint board, uint spitter, int input, uint output, bool invertInputSwitch = true, int echoIndex = -1 );

	[DllImport("veltavoio")]
	static extern void IO_DefineTicketGroup( uint board, uint group, uint spitterStart, uint spitterCount );

	[DllImport("veltavoio")]
	static extern bool IO_AddTickets( uint board, uint group, uint count );

	[DllImport("veltavoio")]
	static extern void IO_ClearTickets( uint board, uint group );

	[DllImport("veltavoio")]
	static extern uint IO_TicketsRemaining( uint board, uint group );

	[DllImport("veltavoio")]
	static extern void IO_ClickTicketMeter( uint board, int idx, int count );

	[DllImport("veltavoio")]
	static extern void IO_AddSpitterDiagTickets( uint board, uint spitter, uint count);

	[DllImport("veltavoio")]
	static extern void IO_ClearAllDiagTickets( uint board );

	[DllImport("veltavoio")]
	static extern void IO_SpinnerUpdateDelay( uint board, uint updateDelay );

	[DllImport("veltavoio")]
	static extern int IO_SpinnerGetCurrentValue( uint board, uint spinner );

	[DllImport("veltavoio")]
	static extern int IO_SpinnerGetAverageValue( uint board, uint spinner );

	[DllImport("veltavoio")]
	static extern void IO_Output( uint board, uint output, bool state );

	[DllImport("veltavoio")]
	static extern void IO_WriteOutputs( uint board, uint outputs );

	[DllImport("veltavoio")]
	static extern uint IO_GetOutputs( uint board );

	[DllImport("veltavoio")]
	static extern void IO_SetDefaultOutputs( uint board, uint outputs );

	[DllImport("veltavoio")]
	static extern void IO_SetOutputDC( uint board, uint channel, byte dc );

	[DllImport("veltavoio")]
    static extern void IO_SetAmp( uint board, bool standby, bool mute, byte volume);

	[DllImport("veltavoio")]
	static extern void IO_PostToSign( String msg, int portNum );

    [DllImport("veltavoio")]
	static extern bool IO_DefineCommLink( int portNum, int messageSize = 16, int portType=-1 );

	[DllImport("veltavoio")]
	static extern void IO_CloseCommLink( int portNum );

    [DllImport("veltavoio")]
	static extern void IO_SendCommMessage( String msg, int portNum);

	/// <summary>
	/// The StringBuilder is marshaled as a writable buffer whose size comes from the caller's
	/// capacity; portNum is passed by reference so the native side can report which port the
	/// message came from.
	/// </summary>
	[DllImport("veltavoio")]
	static extern bool IO_RecvCommMessage( StringBuilder msg, ref int portNum );

    [DllImport("veltavoio")]
	static extern void IO_EnableCommMessageQueue( bool enable );

	[DllImport("veltavoio")]
	static extern void IO_EndCommThreads();

	[DllImport("veltavoio")]
	static extern void IO_InitGameLog( int isPrimary=1 );

	[DllImport("veltavoio")]
	static extern void IO_Log( String text );

	[DllImport("veltavoio")]
	static extern void IO_CloseGameLog();

	[DllImport("veltavoio")]
	static extern void IO_GetTimeString( StringBuilder timeStr ); 


    /// <summary>
    /// Per-board cache filled by Update; the static accessors read this cache rather than calling
    /// native code.
    /// </summary>
    public class IOBoard
    {
        /// <summary>
        /// Starts true so the all-zero output write happens only on the first connection, not on
        /// later reconnects.
        /// </summary>
        public bool firstConnect;
        /// <summary>
        /// Starts true so the first frame that finds the board connected counts as a connect
        /// transition.
        /// </summary>
        public bool disconnected;
        public bool isSecure;
        public int serial;
        public String version;
        public String hwversion;
        public String deviceInfo;

        /// <summary>
        /// Holds only the bits that went from 0 to 1 since the previous polled frame, derived in
        /// Update from the two state fields below.
        /// </summary>
        public uint currentInputs;
        public uint lastInputState;
        public uint currentInputState;
        public uint currentOutputs;
        public IOBoard()
        {
            firstConnect = true;
            disconnected = true;
            serial = 0;
            version = String.Empty;
            hwversion = String.Empty;
            deviceInfo = String.Empty;
            currentInputs = 0;
            lastInputState = 0;
            currentInputState = 0;		// not debounced
            currentOutputs = 0;
        }

    };

    /// <summary>
    /// Holds one entry per board and is created in Start, so every accessor needs Start to have run
    /// and board to be 0, or the array access throws.
    /// </summary>
    private static IOBoard [] boards;

    private static byte[] source =
    {
        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
        0x00, 0x00, 0x00, 0x00, 0x00
    };

    /// <summary>
    /// Only IO_IsSecure writes this, through its ref parameter, so it stays 0 until IsSecure has
    /// been called.
    /// </summary>
    private static uint flagBytes = 0;

    public static void CloseCommLink(int portNum)
    {
        IO_CloseCommLink( portNum );
    }

    public static int SerialNumber( uint board )
    {
        return boards[ board ].serial;
    }

    public static String Version( uint board )
    {
        return boards[ board ].version;
    }

    public static String HwVersion( uint board )
    {
        return boards[ board ].hwversion;
    }

    public static String DeviceInfo( uint board )
    {
        return boards[ board ].deviceInfo;
    }
    
    /// <summary>
    /// Returns the native result and, as a side effect, refreshes flagBytes.
    /// </summary>
    public static bool IsSecure()
    {
       return IO_IsSecure( source, ref flagBytes);
   }
	
    public static uint Inputs( uint board )
    {
        return boards[ board ].currentInputs;
    }

    public static uint Outputs( uint board )
    {
        return boards[ board ].currentOutputs;
    }

    public static uint InputState( uint board )
    {
        return boards[ board ].currentInputState;
    }

    /// <summary>
    /// Reflects the state cached by the last Update, not a live native query.
    /// </summary>
    public static bool IsConnected( uint board )
	{
        return !boards[ board ].disconnected ;
    }

    /// <summary>
    /// Counts the frames left before the next not-connected log line; it is static, so it is shared
    /// by all boards.
    /// </summary>
    private static int countdown = 0;

    public static void DefineTicketSpitter( uint board, uint spitter, int input, uint output, bool invertInputSwitch = true, int meterIndex = -1 )
    {
        IO_DefineTicketSpitter( board, spitter, input, output, invertInputSwitch,  meterIndex );
    }
    public static void DefineTicketMeter( uint board, uint meterIndex, int output, uint duration = 30, uint delay = 30 )
    {
        IO_DefineTicketMeter( board, meterIndex, output, duration, delay);
    }

    public static void DefineTicketGroup( uint board, uint group, uint spitterStart, uint spitterCount  )
    {
        IO_DefineTicketGroup( board, group, spitterStart, spitterCount  );
    }

    public static void ClickTicketMeter( uint board, int idx, int count )
    {
        IO_ClickTicketMeter( board, idx, count );
    }

    public static bool AddTickets( uint board, uint group, uint count )
    {
        return IO_AddTickets( board, group, count );
    }
    public static void ClearTickets( uint board, uint group )
    {
        IO_ClearTickets( board, group );
    }

    public static uint TicketsRemaining( uint board, uint group)
    {
        return IO_TicketsRemaining( board, group );
    }

    public static void AddSpitterDiagTickets( uint board, uint spitter, uint count)
    {
        IO_AddSpitterDiagTickets( board, spitter, count );
    }

    public static void ClearAllDiagTickets( uint board)
    {
        IO_ClearAllDiagTickets( board );
    }

   public static void SpinnerUpdateDelay( uint board, uint updateDelay )
    {
        IO_SpinnerUpdateDelay( board, updateDelay );
    }

    public static int SpinnerGetCurrentValue( uint board, uint spinner )
    {
        return IO_SpinnerGetCurrentValue( board, spinner );
    }

    public static int SpinnerGetAverageValue( uint board, uint spinner )
    {
        return IO_SpinnerGetAverageValue( board, spinner );
    }
    public static void Output( uint board, uint output, bool state )
    {
        IO_Output( board, output, state );
    }

    public static uint GetOutputs( uint board )
    {
        return IO_GetOutputs( board );
    }

    public static void WriteOutputs( uint board, uint outputs )
    {
        IO_WriteOutputs( board, outputs );
    }

    public static void SetDefaultOutputs( uint board, uint outputs )
    {
        IO_SetDefaultOutputs( board, outputs );
    }

    public static void SetOutputDC( uint board, uint channel, byte dc )
    {
        IO_SetOutputDC( board, channel, dc );
    }

    public static void SetAmp( uint board, bool standby, bool mute, byte volume) {
        IO_SetAmp( board, standby, mute, volume);
    }

    public static void PostToSign( String msg, int portNum )
    {
        IO_PostToSign( msg, portNum );
    }

    /// <summary>
    /// Truncates to MESSAGE_SIZE characters before sending, so a 20-character message sends only
    /// its first 16. msg must not be null, since its Length is read.
    /// </summary>
    public static void SendCommMessage( String msg, int portNum )
    {
        IO_SendCommMessage( msg.Substring(0, Math.Min( msg.Length, (int) IO_MessageSizes.MESSAGE_SIZE)), portNum );
    }

    /// <summary>
    /// Reads into a buffer of 17 characters (MESSAGE_SIZE plus one). msg is replaced only when the
    /// native call returns true; otherwise it keeps the caller's value.
    /// </summary>
    public static bool RecvCommMessage( ref String msg, ref int portNum ) {
        StringBuilder sb = new StringBuilder( (int) IO_MessageSizes.MESSAGE_SIZE+1 );

        bool retval = IO_RecvCommMessage( sb, ref portNum );

        if ( retval )
        {
            msg = sb.ToString();
        }

        return retval;
    }

    public static void EnableCommMessageQueue( bool enable )
    {
        IO_EnableCommMessageQueue( enable );
    }

    public static void ClickCoinMeter( uint board, int idx, int count )
    {
        IO_ClickCoinMeter( board, idx, count );
    }

    public static uint NewCoinCount( uint board, int idx = -1 )
    {
        return IO_NewCoinCount( board, idx );
    }

    /// <summary>
    /// Spends count units of cash. With idx given it defers to that native mech alone. Otherwise it
    /// rejects counts above the combined total, then drains mechs 0 to 2 in order, taking boot-time
    /// credit from Audits.coinsAtBoot before the mech's own cash. Example: count 4, coinsAtBoot 2
    /// and mech 0 holding 3 give used 5, capped to 4; the boot credit absorbs 2, and IO_UseCash
    /// takes the other 2 from mech 0. A count of 0 returns true without any call.
    /// </summary>
    public static bool UseCash( uint board, uint count, int idx = -1 )
    {
        if ( count > 0 )
        {
            if ( idx >= 0 )
            {
                return IO_UseCash( board, count, idx );
            }

            // CashAvailable also syncs Audits.unusedCoins, so this check can save audits.
            if ( count > CashAvailable( board ) )
            {
                return false;
            }

            // idx is -1 on this path, so the pre-increment visits mechs 0, 1 and 2, and the loop
            // stops early once count reaches 0.
            while( count > 0 && ++idx < 3 )
            {
                // The boot credit is added to each mech's own amount, so it is spent before that
                // mech's cash.
                uint used = IO_CashAvailable( board, idx ) + (uint)Audits.coinsAtBoot;

                if ( used > 0 )
                {
                    if ( count < used )
                    {
                        used = count;
                    }

                    count -= used;

                    // Boot credit is consumed first; only the part of used that it cannot cover is
                    // charged to the native mech.
                    if ( Audits.coinsAtBoot > 0 )
                    {
                        if ( Audits.coinsAtBoot >= used)
                        {
                            Audits.coinsAtBoot -= used;
                            used = 0;
                        }
                        else
                        {
                            used -= (uint)Audits.coinsAtBoot;
                            Audits.coinsAtBoot = 0;
                        }
                    }

               
                    if ( used > 0 )
                    {
                        IO_UseCash( board, used, idx );
                    }
                }
            }
            // Called again for its side effect: it recomputes the total and syncs
            // Audits.unusedCoins after spending.
            VeltaVoIO.CashAvailable(board);
        }

        // True when the whole request was spent, or when nothing was requested.
        return count == 0;
    }
    /// <summary>
    /// Returns one mech's native amount when idx is given. Otherwise it totals the boot credit and
    /// mechs 0 to 2; for example, coinsAtBoot 1 and mechs holding 2, 0 and 3 give 6.
    /// </summary>
    public static uint CashAvailable( uint board, int idx = -1 )
    {
        if ( idx >= 0 )
        {
            return IO_CashAvailable( board, idx );
        }

        uint count = (uint)Audits.coinsAtBoot;

        for(idx = 0; idx < 3; idx++)
        {
            count += IO_CashAvailable( board, idx );
        }

        // Acts only when the total has changed. With trackTicketsDispensing at 1 the new total is
        // stored and saved; otherwise unusedCoins is zeroed without saving. The returned total is
        // the same either way.
        if (Audits.unusedCoins != count)
        {
            if (Adjustables.trackTicketsDispensing == 1)
            {
                Audits.unusedCoins = count;
                Audits.Save();
            }
            else
            {
                Audits.unusedCoins = 0;
            }
        }

        return count;

    }
    public static uint CashAvailableRange( uint board, uint startidx, uint count)
    {
        return IO_CashAvailableRange( board, startidx, count);
    }

    public static bool UseCashRange( uint board, uint cashAmount, uint startidx, uint count)
    {
        return IO_UseCashRange( board, cashAmount, startidx, count);
       
    }

    public static void DefineCoinMech(uint board, uint idx, uint ioInput, uint centsPerCoin, uint cashAvailable, int meter)
    {
        IO_DefineCoinMech( board, idx, ioInput, centsPerCoin, cashAvailable, meter );
    }

    public static void DefineCoinMeter( uint board, uint idx, uint centsPerCoin, int meterChannel=-1, uint meterClicksPerCoin=1 )
    {
        IO_DefineCoinMeter( board, idx, centsPerCoin, meterChannel, meterClicksPerCoin );
    }

    public static bool DefineCommLink( int portNum, int messageSize = 16, int portType = -1 )
    {
        return IO_DefineCommLink( portNum, messageSize, portType );
    }

    public static void InitGameLog( int isPrimary=1 )
    {
        IO_InitGameLog( isPrimary );
    }

    public static void Log( String text )
    {
        IO_Log( text );
    }

    public static void CloseGameLog()
    {
        IO_CloseGameLog();
    }

    public static uint GetFlags()
    {
        return flagBytes;
    }

    // get machine local time
    public static String GetLocalTimeString()
    {
        return IO_GetLocalTimeString();
    }

    private static String IO_GetLocalTimeString()
    {
        // The 80-character buffer is filled by the native call with the time text.
        StringBuilder retval = new StringBuilder( 80 );

        IO_GetTimeString( retval );

        return retval.ToString();
    }

    /// <summary>
    /// Order matters here: the security flags are read before the native threads start, and boards
    /// must exist before the first Update indexes it.
    /// </summary>
    void Start()
    {
        // Keeps this component alive across scene loads, so a scene change does not trigger
        // OnDestroy and stop the native threads.
        DontDestroyOnLoad(this);

        // The return value is discarded; the call is made so that flagBytes gets filled.
        IsSecure();

        Debug.Log( "calling IO_StartThreads : " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffffff") );

        IO_StartThreads( 1 );

        boards = new  IOBoard[ 1 ];

        for(int i=0; i < 1; ++i )
        {
            boards[i] = new IOBoard();
        }
    }


    /// <summary>
    /// Polls each board once per frame. On the frame a board connects, it is only marked and
    /// configured; identity strings, inputs and outputs are read from the next connected frame on.
    /// </summary>
    void Update()
    {
        for(uint i=0; i<1u; ++i )
        {
            if ( IO_IsConnected(i) ) 
            {
                if ( boards[i].disconnected )
                {
                    boards[i].disconnected = false;
                    // Runs on every reconnect, not just the first one.
                    HardwareSettings.DefineGameHardware();

                    if ( boards[ i].firstConnect )
                    {
                        boards[i].firstConnect = false;
                        // Writes an all-zero output mask, only on the first connection.
                        WriteOutputs( i, 0 );
                    }
                }
                else
                {
                    // The serial and version strings are retried each frame while they are still 0
                    // or empty.
                    if ( boards[i].serial == 0 )
                    {
                        boards[i].serial = IO_GetSerialNumber(i);
                    }
               
                    if ( boards[i].version.Length == 0 )
                    {
                        // The 8-character buffer is filled by the native call.
                        StringBuilder sb = new StringBuilder(8);
                        IO_GetVersion( i, sb);
                        boards[i].version = sb.ToString();
                    }

                    if ( boards[i].hwversion.Length == 0 )
                    {
                        StringBuilder sb = new StringBuilder( 8 );

                        IO_GetHWVersion( i, sb );
                        boards[i].hwversion = sb.ToString();
                    }
                    boards[i].currentInputState = IO_GetInputState(i);
                    // Keeps only newly set bits: with last 0b0101 and current 0b0110, the XOR
                    // gives 0b0011, and AND with 0b0110 gives 0b0010. A held input therefore
                    // reports only once.
                    boards[i].currentInputs = (boards[i].currentInputState ^ boards[i].lastInputState) & boards[i].currentInputState;
                    boards[i].lastInputState = boards[i].currentInputState;
                    boards[i].currentOutputs = IO_GetOutputs(i);
                }
            }
            else
            {
                // Logs only on a connected-to-disconnected transition; boards start as
                // disconnected, so startup does not log this line.
                if ( !boards[i].disconnected )
                {
                     Debug.Log( String.Format("disconnecting IO board {0}", i));
                }

                // Cached inputs and outputs are zeroed so callers see no activity, while the
                // serial and version strings are kept.
                boards[i].disconnected = true;
                boards[i].currentInputs = 0;
                boards[i].currentInputState = 0;
                boards[i].currentOutputs = 0;

                // countdown starts at 0, so the first disconnected frame logs at once, and the
                // message repeats every 3600 disconnected frames.
                if ( --countdown <= 0 )
                {
                    countdown = 3600;
                    Debug.Log("VeltaVoIO not connected");
                }
            }
        }
    }

    void OnDestroy()
    {
        // The comm threads are ended before the main I/O thread.
        IO_EndCommThreads();

        IO_EndThread();
    }


}
