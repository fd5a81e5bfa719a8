/*
 * Int-based flags for slide printer errors, one bit per member from bit 0 to bit 14, so the set
 * fits the 16 bits of Slide2PrinterStatus.ErrorFlags. Several can be set together: PaperOut |
 * RibbonOut is 0x110.
 */
namespace Torlafen.Print.PrinterDefinitions.Slide
{
    using System;

    [Flags]
    public enum ErrorFlags_SlidePrinter
    {
        /// <summary>
        /// Zero means no error; HasFlag(None) is true for every value, so test with == None.
        /// </summary>
        None                              = 0,
        HeadLifterError                   = 1 << 0,
        RibbonNotValid                    = 1 << 1,
        RibbonAdvanceError                = 1 << 2,
        PaperJam                          = 1 << 3,
        PaperOut                          = 1 << 4,
        HeadLoadingError                  = 1 << 5,
        RibbonPwmError                    = 1 << 6,
        InvalidCartridge                  = 1 << 7,
        RibbonOut                         = 1 << 8,
        RibbonBreakDetected               = 1 << 9,
        ModelNumberError                  = 1 << 10,
        OutputFull                        = 1 << 11,
        SlideCartridgeContactError        = 1 << 12,
        RibbonSmartChipConnectionError    = 1 << 13,
        /// <summary>
        /// The highest member is bit 14, so bit 15 of the two-byte field has no name.
        /// </summary>
        RibbonJam                         = 1 << 14,
    }

}
