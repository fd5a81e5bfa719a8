/*
 * Names CassetteEvo printer faults as one bit each over a 16-bit value; every name and bit matches
 * ErrorFlags_Cassette, so the two map one to one.
 */
using System;

namespace Torlafen.Print.PrinterDefinitions.CassetteEvo
{
    [Flags]
    public enum ErrorFlags_CassetteEvo
    {
        /// <summary>
        /// Zero means no fault bit is set.
        /// </summary>
        None = 0x0000,
        HeadLifterError = 0x0001,
        RibbonNotValid = 0x0002,
        RibbonAdvanceError = 0x0004,
        CarrierMovementError = 0x0008,
        PaperOut = 0x0010,
        CassetteLost = 0x0020,
        RobotCommunicationError = 0x0040,
        TiltTableMovementError = 0x0080,
        RibbonOut = 0x0100,
        RibbonBreakDetected = 0x0200,
        ModelNumberError = 0x0400,
        RibbonSmartChipConnectionError = 0x0800,
        RibbonJam = 0x1000,
        DoorMovementError = 0x2000,
        HeadLoadingError = 0x4000,
        CassetteStuckOnTiltTableError = 0x8000
    }
}
