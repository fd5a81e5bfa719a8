/*
 * Names the autoloader robot's faults as single bits of a 16-bit value, 0x0001 to 0x1000, so
 * several can be set at once and tested with a mask.
 */
using System;

namespace Torlafen.Print.PrinterDefinitions.Autoloader

{
    [Flags]
    public enum ErrorFlags_Autoloader
    {
        None = 0x0000,

        ArmFlipper = 0x0001,
        ArmVerticalMovement = 0x0002,
        ArmSwingError = 0x0004,
        PickError = 0x0008,
        ArmStall = 0x0010,
        CoverIsOpen = 0x0020,
        DroppedCassette = 0x0040,
        HopperOut = 0x0080,
        HopperTypeNotInstalled = 0x0100,
        CassetteUnknown = 0x0200,
        CassetteMismatch = 0x0400,
        BinNotInstalled = 0x0800,
        CassetteLostRobot = 0x1000
    }
}
