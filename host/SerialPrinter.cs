using System.Runtime.InteropServices;

// The host's hands on the serial port and receipt printer stand-in (stubs/serialio): the paper an operator loads.
public static class SerialPrinter
{
    [DllImport("serialio")] public static extern void SP_HostReset();
    [DllImport("serialio")] public static extern void SP_HostSetPaper(int state);
}
