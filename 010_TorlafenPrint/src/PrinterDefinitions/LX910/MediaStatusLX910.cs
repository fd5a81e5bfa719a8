namespace Torlafen.Print.PrinterDefinitions.LX910
{
    using System;

    [Flags]
    public enum MediaStatusLX910 : byte
    {
        NoStatus = 0,
        PaperIn = 1 << 0,
        PaperAtTOF = 1 << 1,
        TOFCalibrated = 1 << 2,
        PastPORHandling = 1 << 4, //Cannot cut immediately after power on
        LabelEdgeFound = 1 << 5,
        TOFBusy = 1 << 6, // not in API docs
        PaperPresented = 1 << 7,
    }
}
