/*
 * Wraps a sequence of USB device instances and offers filters that each return a new collection
 * over the matching subset. The model and vendor filters wrap deferred LINQ queries, so they are
 * re-evaluated every time the result is enumerated. FilterSerialPorts, by contrast, materializes
 * its result once. GetMatchingDeviceInstance returns the first device whose instance ID compares
 * equal to the one given.
 */
namespace Torlafen.Print
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public class UsbDeviceCollection : IEnumerable<UsbDeviceInstance>
    {
        /// <summary>
        /// The sequence is stored as given, not copied, so a lazy source is evaluated again on each
        /// enumeration.
        /// </summary>
        internal UsbDeviceCollection(IEnumerable<UsbDeviceInstance> devices)
        {
            this.InnerList = devices;
        }

        private IEnumerable<UsbDeviceInstance> InnerList { get; }

        /// <summary>
        /// Keeps devices whose identifier lies in the device tree of the given identifier. The
        /// overload below does the same for a VID and PID pair.
        /// </summary>
        public UsbDeviceCollection FilterModel(UsbDeviceIdentifier identifier)
        {
            return new UsbDeviceCollection(this.Where(usb => usb.Identifier.InDeviceTree(identifier)));
        }

        public UsbDeviceCollection FilterModel(RegistryId vid, RegistryId pid)
        {
            return new UsbDeviceCollection(this.Where(usb => usb.Identifier.InDeviceTree(vid, pid)));
        }

        /// <summary>
        ///     This function filters out the list of usb devices based on any present serial ports.
        ///     There are some cases where a USB device will have a corresponding registry value for a COM port,
        ///     but the COM port won't actually exist because the device is powered off.  We don't filter 
        ///     for this case as we don't combine the com port presence with the physical 
        ///     connection as we do with Mac, so its up to the caller to be aware of this limitation.
        ///     The caller can filter out the .ini files that don't show up in the usbComPorts list, which
        ///     will filter out ini's which don't have present devices.
        /// </summary>
        /// <param name="serialPorts"></param>
        /// <returns></returns>
        public UsbDeviceCollection FilterSerialPorts(ComPortCollection serialPorts)
        {
            // Only USB-backed COM ports are considered, and other ComPortInstance kinds are
            // ignored. ToList reads the ports once before the filtering.
            var usbComs = serialPorts.OfType<UsbComPort>().ToList();

            bool UsbDeviceIsOnComPort(UsbDeviceInstance usbDevice)
            {
                // Matching uses UsbDeviceInstance.Equals, and each device is compared with every
                // USB COM port.
                return usbComs.Any(com => com.UsbDevice.Equals(usbDevice));
            }

            // Devices that equal a USB COM port's device are removed, leaving those without one.
            // ToList fixes the result at call time.
            var devicesOnSerial = this.Where(usb => !UsbDeviceIsOnComPort(usb));
            return new UsbDeviceCollection(devicesOnSerial.ToList());
        }

        /// <summary>
        /// Keeps devices whose identifier reports the given vendor ID.
        /// </summary>
        public UsbDeviceCollection FilterVendor(RegistryId vid)
        {
            return new UsbDeviceCollection(this.Where(usb => usb.Identifier.IsVendor(vid)));
        }

        public IEnumerator<UsbDeviceInstance> GetEnumerator()
        {
            return this.InnerList.GetEnumerator();
        }

        public UsbDeviceInstance GetMatchingDeviceInstance(string deviceInstanceId)
        {
            // A null or empty ID returns null without scanning the devices.
            if (string.IsNullOrEmpty(deviceInstanceId))
            {
                return null;
            }

            // If several devices compare equal to the ID, the first one wins. The result is null
            // when none match.
            return this.FirstOrDefault(u => u.CompareDeviceInstanceId(deviceInstanceId));
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)this.InnerList).GetEnumerator();
        }
    }
}
