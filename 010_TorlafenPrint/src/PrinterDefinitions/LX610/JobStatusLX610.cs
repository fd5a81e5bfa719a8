/*
 * One-byte flag set for the JobStatus byte of LX610Status; bits 1, 2, 5 and 6 keep placeholder
 * names.
 */
namespace Torlafen.Print.PrinterDefinitions.LX610
{
    using System;

    [Flags]
    public enum JobStatusLX610 : byte
    {
        FirstCutPerformed = 1 << 0,
        b1 = 1 << 1,
        b2 = 1 << 2,
        EndOfRollDetected = 1 << 3,

        JobBusy = 1 << 4,
        b5 = 1 << 5,
        b6 = 1 << 6,
        JobPrinting = 1 << 7,
    }
}
