/*
 * One-byte horizontal scan setting; 0xFF leaves the setting unchanged.
 */
namespace Torlafen.Print
{
    internal enum HorizontalScanEnable_LX910 : byte
    {
        NotEnabled = 0,
        EnabledScan = 1,
        NoChange = 0xFF,
    }
}
