/*
 * Debug device built on DeviceBase over a connection monitor. The monitor is passed to the base
 * class as its generic interface, kept as ConnectionMonitor, and wrapped in a DebugWriter. The
 * trace is both passed to the base and kept here.
 */
using Torlafen.Print.DeviceInterface;
using Torlafen.Print.OEM;
using Torlafen.Common.Logging;

namespace Torlafen.Print.Printers.Freddie
{
    public class FreddieDebugDevice : DeviceBase
    {

        public FreddieDebugDevice(IForwardReadData connectionMonitor, ITrace trace)
            : base(deviceEnum: TorlafenDevices.FreddieDebug.WrapId(),
                  genericInterface: connectionMonitor,
                  trace: trace)
        {
            ConnectionMonitor = connectionMonitor;
            Trace = trace;
            DebugWriter = new DebugWriter(connectionMonitor);
        }

        public IForwardReadData ConnectionMonitor { get; }
        public ITrace Trace { get; }
        public DebugWriter DebugWriter { get; }
    }
}
