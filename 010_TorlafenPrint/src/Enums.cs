/*
 * Printer-wide enums. CartridgeStatus is a bit field, while Product and PrinterModel list the same
 * names in different orders.
 */
using Torlafen.Print.Connection;

namespace Torlafen.Print {
    // A bit field - should be able to handle multiple states at once
    [System.Flags]
    internal enum CartridgeStatus : byte
    {
        PenInNoPen = 1,
        PenCapped = 1 << 1,
        PenInInstallPosition = 1 << 2,
        PenDetectedAndGood = 1 << 3,
        /// <summary>
        /// Busy is bit 7 (128) and bits 4 to 6 are unused, so PenCapped | PenDetectedAndGood is 2 +
        /// 8 = 10.
        /// </summary>
        Busy = 1 << 7
    }

    public enum CartridgeType
    {
        Unknown,
        None,
        Rushmore,
        Lotus,
        DXL,
        Juno
    }

    public enum Product
    {
        IP60,
        LX910,
        LX500,
        RX500,
        LX610,
        LX600,
    }
    /// <summary>
    /// The numeric values differ from Product: IP60 is 0 in Product but 3 here, so convert between
    /// the two by name, not by cast.
    /// </summary>
    public enum PrinterModel
    {
        LX910,
        LX500,
        RX500,
        IP60,
        LX610,
        LX600,
    }

    public enum Vendor
    {
        Torlafen,
    }
}
