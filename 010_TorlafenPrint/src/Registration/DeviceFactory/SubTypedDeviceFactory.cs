/*
 * Builds a device with a base factory, then looks for a registered converter whose attribute
 * matches that instance and, if one is found, returns the converter's result in place of the base
 * device.
 */
using System.Diagnostics;
using System.Threading.Tasks;
using Optional;
using Torlafen.Print.Connection;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Registration.DeviceFactory
{
    public class SubTypedDeviceFactory<TBase> : IDeviceFactory
        where TBase : IDevice
    {
        public SubTypedDeviceFactory(IDeviceFactory<TBase> baseFactory)
        {
            this.BaseFactory = baseFactory;
        }

        public AttributionRegistry<System.Func<TBase, IDevice>> SubTypes { get; } = new AttributionRegistry<System.Func<TBase, IDevice>>();

        public IDeviceFactory<TBase> BaseFactory { get; }

        public SubTypedDeviceFactory<TBase> AddSubType(PredicatedObject.IAttributedObject<System.Func<TBase, IDevice>> subTypeFactory)
        {
            this.SubTypes.AddObject(subTypeFactory);
            // Returns the factory itself so several subtypes can be chained in one expression.
            return this;
        }

        public async Task<IDevice> ConstructDevice(IConnectToDevice connection, PrintQueueInstance printQueue, TraceSource trace)
        {
            var baseInstance = await this.BaseFactory.ConstructConstrainedDevice(connection, printQueue, trace).ConfigureAwait(false);
            var maybeSubType = this.SubTypes.SingleWithAttribute(baseInstance);
            // With no matching converter the base instance is returned unchanged; more than one
            // match throws from SingleWithAttribute.
            return maybeSubType.Match<IDevice>(some: (subType) => subType(baseInstance), none: () => baseInstance);
        }
    }
}
