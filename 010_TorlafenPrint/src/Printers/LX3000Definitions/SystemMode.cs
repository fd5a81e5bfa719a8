using System;

namespace Torlafen.Print.Printers.LX3000Definitions
{
    [Flags]
    public enum SystemMode : byte
    {
        /// <summary>
        /// 0x04
        /// </summary>
        DisableNewTopOfFormMode = 0x04,

        /// <summary>
        /// cutter
        /// 0x20
        /// </summary>
        CutFirstTopOfFormEdge = 0x20,

        // 0x40
        StopPrintOnInkLow = 0x40,

        // 0x80
        ReportAlignmentNeededFlag = 0x80
    }
}
