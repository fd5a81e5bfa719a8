/*
 * Names each bit of a 24-bit error word in a uint flags enum, so several errors combine with
 * bitwise OR. For example, 0x00008001 is PaperOut | CoverIsOpen.
 */
using System;

namespace Torlafen.Print.Printers.EddieDefinitions
{
    [Flags]
    internal enum ErrorFlags : uint
    {
        /// <summary>
        /// Zero, so HasFlag(None) returns true for every value; use == None to test for no errors.
        /// Bit positions differ between models: CoverIsOpen is bit 15 here but bit 5 in
        /// ErrorFlagsLX500.
        /// </summary>
        None = 0x00000000,

        // Bit 0
        PaperOut = 0x00000001,

        // Bit 1
        InkLow = 0x00000002,

        // Bit 2
        TrayErrorInOut = 0x00000004,

        // Bit 3
        TrayErrorUpDown = 0x00000008,

        // Bit 4
        CarrierStall = 0x00000010,

        // Bit 5
        TopOfCookieError = 0x00000020,

        // Bit 6
        PenTypeError = 0x00000040,

        // Bit 7
        FeedStall = 0x00000080,

        // Bit 8
        CarrierServoError = 0x00000100,

        // Bit 9
        RemoveCookieError = 0x00000200,

        // Bit 10
        PenDataError = 0x00000400,

        // Bit 11
        PrintImageOutOfBounds = 0x00000800,

        // Bit 12
        AmbientTempOutOfRange = 0x00001000,

        // Bit 13
        PenShort = 0x00002000,

        // Bit 14
        ModelNumberError = 0x00004000,

        // Bit 15
        CoverIsOpen = 0x00008000,

        // Bit 16
        InkEmpty = 0x00010000,

        // Bit 17
        CarouselRotationError = 0x00020000,

        //Bit 18
        ErrorBit18 = 0x00040000,

        // Bit 19
        ErrorBit19 = 0x00080000,

        // Bit 20
        WiperError = 0x00100000,

        //Bit 21
        ErrorBit21 = 0x00200000,

        // Bit 22
        ErrorBit22 = 0x00400000,

        // Bit 23
        STMicroSystemError = 0x00800000
    }
}
