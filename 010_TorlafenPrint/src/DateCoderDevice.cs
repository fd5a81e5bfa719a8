/*
 * Builds the date-coder printer object by joining a base printer to its status connection and a
 * set of feature modules that share one contract and one trace. The constructor passes the
 * connection and the print queue monitor to the base class, then creates each module over the same
 * connection. All the modules therefore read the same status records and send their commands
 * through one channel.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.OEM;
using Torlafen.Print.PrinterDefinitions.DateCoder;
using Torlafen.Print.Printers;

namespace Torlafen.Print
{
    public class DateCoderDevice : PrinterBase, IDateCoderDevice
    {
        /// <summary>
        /// The date coder exposes no extra properties. A single EmptyProperties instance is created
        /// with the device and returned on every read.
        /// </summary>
        public IPrinterProperties MiscProperties { get; } = new EmptyProperties();

        public DateCoderDevice(StatusContractDateCoder contract,
            IManagedInterface<DateCoderStatusStruct, DateCoderByteCommand> deviceInterface,
            Printers.PrintQueueMonitor printQueue,
            ITrace trace)
            : base(deviceInterface, printQueue, TorlafenDevices.DateCoder.WrapId(), trace)
        {
            StatusConnection = deviceInterface;
            Trace = trace;

            // The order of these assignments matters. FlashPage takes DeviceErrors, and DeviceInfo
            // takes FlashPage. If either line moved above the one it depends on, it would receive
            // a null module.
            DeviceErrors = new DeviceErrors<DateCoderStatusStruct, ErrorFlags_DateCoder, DateCoderByteCommand>(StatusConnection, contract, Trace);
            FlashPage = new ArbitraryFlashPage<DateCoderStatusStruct, DateCoderByteCommand>(StatusConnection, DeviceErrors, contract, 2, Trace);
            CoreFirmware = new CoreChip<DateCoderStatusStruct, DateCoderByteCommand>(contract, StatusConnection, Trace);
            DeviceInfo = new DeviceInfo<DateCoderStatusStruct, DateCoderByteCommand>(contract, FlashPage, StatusConnection, Trace);
            FactoryDefaults = new FactoryDefaultsModule<DateCoderStatusStruct, DateCoderByteCommand>(StatusConnection, contract, Trace);
            UsbSerialNumber = new UsbSerialNumber<DateCoderStatusStruct, DateCoderByteCommand>(contract, StatusConnection, Trace);
        }

        public IManagedInterface<DateCoderStatusStruct, DateCoderByteCommand> StatusConnection { get; }
        public ITrace Trace { get; }

        #region Module declarations

        public ICoreChip CoreFirmware { get; }
        public IDeviceErrors DeviceErrors { get; }
        public IDeviceInfo DeviceInfo { get; }
        public IFactoryDefaults FactoryDefaults { get; }
        public IArbitraryFlashPage FlashPage { get; }
        public IUsbSerialNumber UsbSerialNumber { get; }

        #endregion
    }
}
