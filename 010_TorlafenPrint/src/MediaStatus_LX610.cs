/*
 * Flags for paper and top-of-form sensing, packed into one byte so that values can be combined.
 */
using System;
namespace Torlafen.Print
{
    [Flags]
    internal enum MediaStatus_LX610 : byte
    {
        PaperIn = 0x01,
        PaperAtTOF = 0x02,
        TOFCalibrated = 0x04,
        // BIT 3 is unused
        PastPORHandling = 0x10,
        LabelEdgeFound = 0x20,
        TOFBusy = 0x40,
        PaperPresented = 0x80,
    }
}
