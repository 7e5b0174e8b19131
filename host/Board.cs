/*
 * Declares P/Invoke entry points into the native veltavoio library. Through them the host resets
 * the board and advances its clock in milliseconds, presses switches, drops coins, turns spinners,
 * and sets the ticket spitters and card dispenser. It also reads back the tickets paid, the output
 * bits, the tickets remaining per group, and the counts of cards dispensed and card resets. The
 * board, spitter, spinner and group arguments pick which unit a call acts on.
 */
using System.Runtime.InteropServices;

// The host's hands on the IO board stand-in (stubs/veltavoio): what a player or operator does to the cabinet.
public static class Board
{
    [DllImport("veltavoio")] public static extern void VIO_Reset();
    [DllImport("veltavoio")] public static extern void VIO_Advance(uint ms);
    [DllImport("veltavoio")] public static extern void VIO_SetSwitch(uint board, uint bit, int down);
    [DllImport("veltavoio")] public static extern void VIO_DropCoin(uint board, uint ioInput);
    [DllImport("veltavoio")] public static extern void VIO_MoveSpinner(uint board, uint spinner, int delta);
    [DllImport("veltavoio")] public static extern uint VIO_TicketsPaid(uint board, uint spitter);
    [DllImport("veltavoio")] public static extern uint IO_GetOutputs(uint board);
    [DllImport("veltavoio")] public static extern uint IO_TicketsRemaining(uint board, uint group);
    [DllImport("veltavoio")] public static extern void VIO_SetSpitterEmpty(uint board, uint spitter, int empty);
    [DllImport("veltavoio")] public static extern void VIO_SetCardDispenser(int state);
    [DllImport("veltavoio")] public static extern uint VIO_CardsDispensed();
    [DllImport("veltavoio")] public static extern uint VIO_CardResets();
}
