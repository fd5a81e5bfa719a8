/*
 * Selectable cabinet LED behaviours, stored as integer codes zero to three.
 */
namespace Torlafen.Print
{
    public enum CabinetLedMode
    {
        Off = 0,
        On = 1,
        OnDuringPrinting = 2,
        OnDuringPrintingAlternating = 3
    }
}
