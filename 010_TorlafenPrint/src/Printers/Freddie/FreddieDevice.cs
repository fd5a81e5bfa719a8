/*
 * Builds the frosting printer device around one managed interface of combined status and Freddie
 * commands, with the Torlafen Freddie id fixed in the base call. The interaction interface is the
 * same object as the device interface.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.DeviceInterface;
using Torlafen.Print.OEM;
using Torlafen.Print.PrinterDefinitions.Freddie;

namespace Torlafen.Print.Printers.Freddie
{
    public class FreddieDevice : DeviceBase, IFreddieDevice
    {
        public FreddieDevice(FreddieStatusContract contract,
            FreddieCacheCombiner statusCache,
            IManagedInterface<FreddieCombinedStatus, FreddieByteCommand> deviceInterface,
            ITrace trace)
            : base(TorlafenDevices.Freddie.WrapId(), deviceInterface, trace)
        {
            Contract = contract;
            StatusCache = statusCache;
            DeviceInterface = deviceInterface;
            Trace = trace;
            // This is created last, after the properties are set, because it is handed this
            // instance.
            ControlModule = new FreddieControlModule(this, trace);
        }

        public FreddieStatusContract Contract { get; }
        public FreddieControlModule ControlModule { get; }
        public IManagedInterface<FreddieCombinedStatus, FreddieByteCommand> DeviceInterface { get; }
        public IInteractionInterface InteractionInterface => DeviceInterface;
        public FreddieCacheCombiner StatusCache { get; }
        public ITrace Trace { get; }
    }
}
