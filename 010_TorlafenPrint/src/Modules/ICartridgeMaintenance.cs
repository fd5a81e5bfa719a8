namespace Torlafen.Print.Modules
{
    public interface ICartridgeMaintenance
    {
        IPrinterProperty<byte> PagesBetweenMaintenanceWipes { get; }
        IPrinterProperty<ushort> PenCapTimeout { get; }
        IPrinterProperty<Units.TimeResolution<byte, Units.Count2>> SecondsBetweenMaintenanceSpits { get; }
    }
}
