/*
 * Printer properties that expose a single byte ambient temperature reading.
 */
using Torlafen.Print.Printers;

namespace Torlafen.Print
{
    public interface IAmbientTemperature : IPrinterProperties
    {
        byte AmbientTemperature { get; }
    }
}
