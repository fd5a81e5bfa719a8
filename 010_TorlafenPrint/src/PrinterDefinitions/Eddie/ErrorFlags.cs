/*
 * Lists the Eddie error bits as a 32-bit unsigned flags enum with one bit per member, so a single
 * status word can report several errors at once. ErrorHelper.CastErrors maps each set member to
 * the PrinterError of the same name and drops members that have no such name.
 */
using System;

namespace Torlafen.Print.PrinterDefinitions.Eddie
{
    [Flags]
    public enum ErrorFlags : uint
    {
        /// <summary>
        /// HasFlag reports zero as set for every value, so CastErrors is handed this member
        /// separately in order to skip it.
        /// </summary>
        None                        = 0x0,
        PaperOut                    = 0x1,
        InkLow                      = 0x2,
        TrayErrorInOut              = 0x4,
        TrayErrorUpDown             = 0x8,
        CarrierStall                = 0x10,
        TopOfCookieError            = 0x20,
        PenTypeError                = 0x40,
        FeedStall                   = 0x80,
        CarrierServoError           = 0x100,
        RemoveCookieError           = 0x200,
        PenDataError                = 0x400,
        PrintImageOutOfBounds       = 0x800,
        AmbientTempOutOfRange       = 0x1000,
        PenShort                    = 0x2000,
        ModelNumberError            = 0x4000,
        CoverIsOpen                 = 0x8000,
        InkEmpty                    = 0x10000,
        CarouselRotationError       = 0x20000,
        ArmPositionError            = 0x40000,
        ErrorBit19                  = 0x80000,
        WiperError                  = 0x100000,
        ErrorBit21                  = 0x200000,
        ErrorBit22                  = 0x400000,
        STMicroSystemError          = 0x800000
    }
}
