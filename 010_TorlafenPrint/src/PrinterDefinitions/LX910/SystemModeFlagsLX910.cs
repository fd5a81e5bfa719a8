namespace Torlafen.Print.PrinterDefinitions.LX910
{
    using System;

    [Flags]
    public enum SystemModeFlagsLX910 : byte
    {
        CutterSystem = 1 << 0, //Was Outside gap path - Do Not Use Unless requested
        FeedPrintLength = 1 << 1, //Was Use fixed print length decoding
        UseOldPaperLoadMethod = 1 << 2, //Used for back-compatibility with TC and SC printers
        HoldPrintForDryingTime = 1 << 3,
        InitFeedOnPOR = 1 << 4,
        DoCutOnFirstTOFEdge = 1 << 5, //When set, it will cut before printing on the first TOF
        HaltMachineAndFlashStatusOnInkLow = 1 << 6,
        ShowAlignmentNeeded = 1 << 7,
    }
}
