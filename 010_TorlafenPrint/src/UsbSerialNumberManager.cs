/*
 * Keeps USB serial numbers unique among devices of the same model. Availability is judged by
 * finding the number among the model's USB device entries, then checking whether any managed
 * printer using that device instance is online. Generation walks numbers 001 to 999 through that
 * same check. Setting a number is refused only when an online printer already holds it. The three
 * collaborators are passed in at construction and only read afterward.
 */
using System.Threading.Tasks;

using Torlafen.Common.Logging;
using System.Linq;
using Torlafen.Print.Modules;
using Torlafen.Print.Printers;
using Torlafen.Print.Connection;

namespace Torlafen.Print
{
    /// <summary>
    /// Adds flexible functionality regarding USB Serial Numbers.
    /// </summary>
    public class UsbSerialNumberManager
    {
        internal UsbSerialNumberManager(IDeviceCollection printers, ISystemInformation systemInformation, ITrace trace)
        {
            Printers = printers;
            Registry = systemInformation;
            Trace = trace;
        }

        private ITrace Trace { get; }

        private IDeviceCollection Printers { get; }

        private ISystemInformation Registry { get; }

        /// <summary>
        /// Determines if this serial number is available for use on this particular USB device instance.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns>If this serial number is available for use on this model.</returns>
        public UsbSerialAvailability CheckSerialNumberAvailability(UsbDeviceInstance currentUsb, string serialNumber)
        {
            // Only entries of the same model as currentUsb are searched, so the same number on a
            // different model does not count as used.
            var thisModel = Registry.GetUsbDeviceCollection().FilterModel(currentUsb.Identifier);
            // Serials are compared after zero padding, so "7" matches "007".
            var matchingSerial = thisModel.FirstOrDefault(s => SerialEquals(s.UsbSerialNumber, serialNumber));
            if(matchingSerial == null)
            {
                return UsbSerialAvailability.NotUsed;
            }
            // Finds managed printers whose USB connection points at the device entry holding the
            // serial; if none is connected, the number still counts as used, but offline.
            var connectedDevices = Printers.GetDeviceCollection().Where(p => p.Connection is UsbCalviTiapi api
                && api.DeviceInstance != null
                && Equals(matchingSerial, api.DeviceInstance));
            // A single matching printer in any state other than Offline is enough to report the
            // number as in use online.
            if (connectedDevices.Any(p => p.ReadInterface.CurrentState != SystemStatus.Offline)){
                return UsbSerialAvailability.InUseOnline;
            }
            return UsbSerialAvailability.InUseOffline;
        }

        /// <summary>
        /// Assigns the next unused serial number.
        /// </summary>
        /// <returns></returns>
        public string GenerateUniqueSerialNumber(UsbDeviceInstance instance)
        {
            // Counting starts at 1, so the first candidate is "001"; if 001 and 002 are taken, the
            // loop returns "003" after three availability checks.
            int currentSerial = 0;
            string result;
            do
            {
                currentSerial++;
                // Three digits allow 999 candidates, and the exception is thrown once all of them
                // are used, whether online or offline.
                if (currentSerial > 999)
                {
                    throw new NoUniqueSerialNumbersException("There are no more unique serial numbers for this driver.");
                }
                result = PadUsbSerialNumber(currentSerial.ToString(), 3);
            } while (CheckSerialNumberAvailability(instance, result) != UsbSerialAvailability.NotUsed);
            
            return result;
        }

        /// <summary>
        /// If the specified printer does not generate an error, the printer's serial number is successfully assigned. Becomes available at next power cycle.
        /// </summary>
        /// <returns>If the serial number was set successfully.</returns>
        public async Task<bool> SetUsbSerialNumberAsync(IHaveSettableUsbSerial printer, string serialNumber)
        {
            var connection = printer.Connection;
            // The pattern requires both a USB connection and a known device instance, because the
            // availability check needs that instance to pick the model.
            if (connection is not UsbCalviTiapi {DeviceInstance: not null } usbApi)
            {
                Trace.Info("Cannot set USB Serial number for printer that is not connected over USB");
                return false;
            }

            // A number held only by offline printers, or not used at all, is allowed through; only
            // an online holder blocks the write.
            if (CheckSerialNumberAvailability(usbApi.DeviceInstance, serialNumber) == UsbSerialAvailability.InUseOnline)
            {
                throw new SerialNumberUnavailableException("There is an online printer with this serial number.");
            }

            // The result is whatever the printer's status value reports from the write.
            return await printer.UsbSerialNumber.StatusValue.SetValueAsync(serialNumber).ConfigureAwait(false);
        }

        /// <summary>
        /// Left-pads with zeros up to length, so ("42", 3) gives "042"; strings already that long
        /// or longer come back unchanged.
        /// </summary>
        private static string PadUsbSerialNumber(string value, int length)
        {
            while (value.Length < length)
            {
                value = "0" + value;
            }

            return value;
        }

        /// <summary>
        /// Performs a check where if the two strings have unequal lengths, the shorter one will be first padded by 0.
        /// Then, performs an equality check on 2 equal length strings.
        /// </summary>
        /// <returns>If the two numbers are the same.</returns>
        private bool SerialEquals(string serialA, string serialB)
        {
            // Only the shorter side is padded, so "12" against "0012" becomes "0012" and matches;
            // the final comparison is ordinal and case-sensitive.
            if (serialA.Length > serialB.Length)
            {
                serialB = PadUsbSerialNumber(serialB, serialA.Length);
            }
            else if (serialB.Length > serialA.Length)
            {
                serialA = PadUsbSerialNumber(serialA, serialB.Length);
            }

            return serialA.Equals(serialB);
        }
    }
}
