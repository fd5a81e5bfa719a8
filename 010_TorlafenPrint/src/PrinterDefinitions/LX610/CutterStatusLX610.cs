using Torlafen.Print.Utilities;

namespace Torlafen.Print.PrinterDefinitions.LX610
{
    internal enum CutterStatusLX610
    {
        Uninitialized = (byte)'X',      // 'X' = Uninitialized
        IdlePosition = (byte)'I',       // 'I' = ready to cut
        Busy = (byte)'B',               // 'B' = cutter is busy moving and cutting
        ClampedPosition = (byte)'C'     // 'C' = unable to move
    }
}
