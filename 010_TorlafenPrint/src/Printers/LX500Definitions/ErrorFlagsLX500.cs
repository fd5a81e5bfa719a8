/*
 * Names 16 error bits in an int flags enum. A name can sit on a different bit than in other
 * models' enums, so values do not carry over by casting: CoverIsOpen is bit 5 here but bit 15 in
 * the Eddie enum.
 */
using System;

namespace Torlafen.Print.Printers.LX500Definitions
{
    [Flags]
    public enum ErrorFlagsLX500
    {
        /// <summary>
        /// Zero; HasFlag(None) is always true. For example, 0x00000021 is PaperOut | CoverIsOpen.
        /// </summary>
        None = 0x0000000,

        PaperOut = 0x00000001,          // Bit 0
        InkLow = 0x00000002,                // Bit 1
        TofEdgeSensingError = 0x00000004,   // Bit 2
        LifterSystemError = 0x00000008,     // Bit 3
        CarrierStall = 0x00000010,      // Bit 4

        CoverIsOpen = 0x00000020,       // Bit 5
        PenTypeError = 0x00000040,      // Bit 6
        FeedStall = 0x00000080,     // Bit 7

        CarrierServoError = 0x00000100,     // Bit 8
        NotUsedErrorBit = 0x00000200,       // Bit 9
        PenDataError = 0x00000400,          // Bit 10
        PrintImageOutOfBounds = 0x00000800,     // Bit 11
        AmbientTempOutOfRange = 0x00001000, // Bit 12

        PenShort = 0x00002000,          // Bit 13
        ModelNumberError = 0x00004000,  // Bit 14
        BufferOverrunError = 0x00008000     // Bit 15
    }
}
