using System.Runtime.InteropServices;


public static class SerialIO
{

    public enum PortMode
    {
        SP_PORTMODE_MSGWRITE,       // messages are written to the device; its answers can still be read
        SP_PORTMODE_MSGREAD,        // messages are only read from the device
        SP_PORTMODE_MSGREADWRITE,
    }


	[DllImport("serialio")]
	static extern void SP_Init( );

	[DllImport("serialio")]
	static extern void SP_Shutdown( );

	[DllImport("serialio")]
	static extern bool SP_OpenPort( int port, int mode );

	[DllImport("serialio")]
	static extern void SP_SendMessage( byte[] buf, int len, int port );

	[DllImport("serialio")]
	static extern bool SP_RecvMessage( [In, Out] byte[] buf, int len, int port );


    public static void Init()
    {
        SP_Init();
    }

    public static void Shutdown()
    {
        SP_Shutdown();
    }

    public static bool OpenPort( int port, PortMode mode )
    {
        return SP_OpenPort( port, (int)mode );
    }

    public static void SendMessage( ref byte[] buf, int len, int port )
    {
        SP_SendMessage( buf, len, port );
    }

    // true when len bytes from the device were waiting; they are copied into buf
    public static bool RecvMessage( ref byte[] buf, int len, int port )
    {
        return SP_RecvMessage( buf, len, port );
    }
}
