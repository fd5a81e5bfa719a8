/*
 * Bit flags for a cassette printer's print state.
 */
namespace Torlafen.Print.Printers.Cassette
{
    using System;

    [Flags]
    public enum PrintStatus_Cassette
    {
        /// <summary>
        /// Zero means no bit is set, so HasFlag(PrinterReady) is true for every value; test with ==
        /// instead.
        /// </summary>
        PrinterReady = 0,
        CassetteIn = 1 << 0,
        PreparingPrint = 1 << 1,
        CurrentCassettePrinted = 1 << 5,
        PreviousPrintTerminated = 1 << 6,
        PrinterBusy = 1 << 7,
    }
}
