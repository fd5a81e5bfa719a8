/*
 * Reads a one-byte media status as flags. Bit 3 has no member, so 0x0B prints as the number 11
 * instead of as names.
 */
using System;

namespace Torlafen.Print.Printers.IP60Definitions
{
    [Flags]
    public enum MediaStatus : byte
    {
        NoStatus = 0x00000000,

        // Bit 0:
        PaperIn = 0x00000001,

        // Bit 1:
        PaperAtTOF = 0x00000002,

        // Bit 2:
        TOFCalibrated = 0x00000004,

        // Bit 4:
        PastPORHandling = 0x00000010,

        // Bit 5:
        LabelEdgeFound = 0x00000020,

        // Bit 6:
        TOFBusy = 0x00000040,

        // Bit 7:
        PaperPresented = 0x00000080
    }
}
