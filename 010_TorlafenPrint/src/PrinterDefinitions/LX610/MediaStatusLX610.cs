namespace Torlafen.Print.PrinterDefinitions.LX610
{
    using System;

    [Flags]
    public enum MediaStatusLX610 : byte
    {
        NoStatus = 0,
        PaperIn = 1 << 0,
        AtTOFReadyForPrint = 1 << 1, //Used to be AtTOF_Mode1Cut
        TofCalibrated = 1 << 2,
        b3 = 1 << 3, // not in API docs
        b4 = 1 << 4, // not in API docs
        LabelEdgeFound = 1 << 5,
        TofOrPresentSystemBusy = 1 << 6,
        LabelPresented = 1 << 7,
    }


}
