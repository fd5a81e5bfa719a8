/*
 * These are flags, and AllPrinters (3) equals Installed (1) | Detected (2). A HasFlag test for
 * either single value is therefore true on AllPrinters.
 */
using System;
namespace Torlafen.Print
{
    [Flags]
    public enum RefreshTypes : byte
    {
        Installed = 1,
        Detected = 2,
        AllPrinters = 3
    }
}
