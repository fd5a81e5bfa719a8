/*
 * Byte codes for the scan setting; NoChange is 0xFF, 255.
 */
namespace Torlafen.Print.Printers.LX500Definitions
{
    internal enum HorizontalScanEnable : byte
    {
        NotEnabled = 0x00,
        EnabledScan = 0x01,
        NoChange = 0xFF
    }
}
