/*
 * Byte flags for system mode; bits 2, 3 and 6 have no name.
 */
using System;

namespace Torlafen.Print.Printers.IP60Definitions
{
    [Flags]
    public enum SystemModeFlags : byte
    {
        CutterSystem = 0x01,

        FeedPrintLength = 0x02,

        InitFeedOnPOR = 0x10,

        DoCutOnFirstTOFEdge = 0x20,

        ShowAlignmentNeeded = 0x80
    }
}
