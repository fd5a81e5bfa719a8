/*
 * Int-based LX910 error flags; bits 0 to 14 match the LX610 layout except bit 9, which is
 * EndOfRoll here.
 */
namespace Torlafen.Print.PrinterDefinitions.LX910
{
    using System;

    [Flags]
    public enum ErrorFlagsLX910
    {
        None = 0,

        PaperOut = (1 << 0),
        InkLow = (1 << 1),
        TofEdgeSensingError = (1 << 2),
        InkEmpty = (1 << 3),

        CarrierStall = (1 << 4),
        CutterError = (1 << 5),
        PenTypeError = (1 << 6),
        FeedStall = (1 << 7),

        CarrierServoError = (1 << 8),
        EndOfRoll = (1 << 9),
        PenDataError = (1 << 10),
        PrintImageOutOfBounds = (1 << 11),

        AmbientTempOutOfRange = (1 << 12),
        PenShort = (1 << 13),
        ModelNumberError = (1 << 14),
        SyranexMediaError = (1 << 15),


        /// <summary>
        /// Bits 16 and 17 have no member, so ToString shows them as a number.
        /// </summary>
        WiperError = (1 << 18),
        STMicroSystemError = (1 << 19),
    }
}
