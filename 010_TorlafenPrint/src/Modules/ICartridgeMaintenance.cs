/*
 * Cartridge maintenance settings as printer properties: the wipe interval in pages, the pen cap
 * timeout, and the spit interval held as a byte in a TimeResolution with Count2.
 */
namespace Torlafen.Print.Modules
{
    public interface ICartridgeMaintenance
    {
        IPrinterProperty<byte> PagesBetweenMaintenanceWipes { get; }
        IPrinterProperty<ushort> PenCapTimeout { get; }
        IPrinterProperty<TimeResolution<byte, Count2>> SecondsBetweenMaintenanceSpits { get; }
    }
}
