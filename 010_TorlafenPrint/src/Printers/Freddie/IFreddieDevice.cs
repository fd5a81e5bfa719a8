/*
 * Gives holders of the interface the device's typed command channel and its combined status cache.
 */
using Torlafen.Print.PrinterDefinitions.Freddie;

namespace Torlafen.Print.Printers.Freddie
{
    public interface IFreddieDevice : IInteractDevice
    {
        IManagedInterface<FreddieCombinedStatus, FreddieByteCommand> DeviceInterface { get; }

        FreddieCacheCombiner StatusCache { get; }
    }
}
