/*
 * Looks up device factories registered under driver names or USB vendor/product identities. Both
 * single lookups return an Option through the inherited SingleWithAttribute, and the boolean
 * checks use AnyWithAttribute.
 */
using Optional;
using Torlafen.Print.Registration.DeviceFactory;
using Torlafen.Print.Registration.PredicatedObject;

namespace Torlafen.Print
{
    public class ConstructorRegistry : AttributionRegistry<IDeviceFactory>
    {
        public ConstructorRegistry(params IAttributedObject<IDeviceFactory>[] attributes) : base(attributes)
        {
        }
        public Option<IDeviceFactory> GetRegistrationByDriver(string driverName) =>
            SingleWithAttribute(driverName);

        public Option<IDeviceFactory> GetRegistrationByVidPid(UsbDeviceIdentifier deviceId) =>
            SingleWithAttribute(deviceId);

        public bool IsDriverRegistered(string driverName) => AnyWithAttribute(driverName);
        public bool IsVidPidRegistered(UsbDeviceIdentifier deviceId) => AnyWithAttribute(deviceId);
    }
}
