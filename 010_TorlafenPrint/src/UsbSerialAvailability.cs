/*
 * Explicit values 0 to 2 for a USB serial that is not used, in use offline, or in use online.
 */
namespace Torlafen.Print
{
    public enum UsbSerialAvailability
    {
        NotUsed = 0,
        InUseOffline = 1,
        InUseOnline = 2,
    }
}
