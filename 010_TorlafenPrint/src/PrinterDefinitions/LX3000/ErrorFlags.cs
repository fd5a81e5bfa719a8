/*
 * Lists the LX3000 error bits, with tank members in place of ink ones. ErrorCollection adjusts
 * TankEmpty and TankLow by these names for bottle printers. WiperError sits at 0x400000 here, not
 * at IP60's 0x40000.
 */
using System;

namespace Torlafen.Print.PrinterDefinitions.LX3000
{
    [Flags]
    internal enum ErrorFlags
    {
        None = 0x0,
        PaperOut = 0x1,
        TankLow = 0x2,
        TofEdgeSensingError = 0x4,
        TankEmpty = 0x8,
        CarrierStall = 0x10,
        CutterError = 0x20,
        PenTypeError = 0x40,
        FeedStall = 0x80,
        CarrierServoError = 0x100,
        EndOfRoll = 0x200,
        PenDataError = 0x400,
        PrintImageOutOfBounds = 0x800,
        AmbientTempOutOfRange = 0x1000,
        PenShort = 0x2000,
        ModelNumberError = 0x4000,
        TankPenMismatch = 0x8000,
        WiperError = 0x400000,
        STMicroError = 0x800000
    }
}
