/*
 * Builds an Eddie printer by wiring one managed device interface and one status contract into the
 * base printer and a set of feature modules. The constructor's order matters: the error module
 * comes first, the flash page module reuses it, and network settings and device info then read and
 * write through that flash page. One EddieSettings object backs four of the exposed module
 * properties, so those views share the same state.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.OEM;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.Eddie;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.EddieDefinitions;
using Torlafen.Print.Utilities;



namespace Torlafen.Print
{
    public class Eddie : PrinterBase, IEddiePrinter
    {
        /// <summary>
        /// The same interface object goes to the base class and to each module built in the
        /// constructor, so all of them talk to one device connection.
        /// </summary>
        public IManagedInterface<EddieStatus, EddieByteCommand> DeviceInterface { get; }

        /// <summary>
        /// Log for module
        /// </summary>
        public ITrace Trace { get; }

        #region Modules
        public IInkCartridge CartridgeInfo { get; }
        public ICoreChip CoreFirmware { get; }
        public IDeviceErrors DeviceErrors { get; }
        public IDeviceInfo DeviceInfo { get; }
        public IEddieSettings EddieSettings { get; }
        public IFactoryDefaults FactoryDefaults { get; }
        public IArbitraryFlashPage FlashPage { get; }
        public IInterfaceChip InterfaceFirmware { get; }
        public IInkLowValues LowInkSettings { get; }
        public IPrinterProperties MiscProperties { get; }
        public INetworkConnection NetworkSettings { get; }
        public IPrintHead PrintHead { get; }
        public IUsbSerialNumber UsbSerialNumber { get; }
        #endregion

        /// <summary>
        /// The contract describes the Eddie status layout and commands to each generic module; the
        /// print queue monitor is passed only to the base class.
        /// </summary>
        public Eddie(StatusContractEddie contract, IManagedInterface<EddieStatus, EddieByteCommand> deviceInterface,
            PrintQueueMonitor printQueue, ITrace trace) 
            : base(deviceInterface, printQueue, TorlafenDevices.Eddie.WrapId(), trace)
        {
            DeviceInterface = deviceInterface;

            Trace = trace;

            // Built before FlashPage because the flash page module takes this error module as an
            // argument.
            DeviceErrors = new DeviceErrors<EddieStatus, ErrorFlags_Eddie, EddieByteCommand>(DeviceInterface, contract, Trace);

            //create the flash page module and make it public for anybody that really needs specialized read/write
            FlashPage = new ArbitraryFlashPage<EddieStatus, EddieByteCommand>(DeviceInterface, DeviceErrors, contract, 
                2, trace);

            // Needs FlashPage already assigned, since the flash page module is passed in here.
            NetworkSettings = new FlashPageNetworkSettings<EddieStatus, EddieByteCommand>(contract, FlashPage, DeviceInterface, Trace);
            // Receives the printer itself while construction is still running: DeviceErrors,
            // FlashPage and NetworkSettings are set, but CoreFirmware and the modules after it are
            // still null at this point.
            var eddieSettings = new EddieSettings(this, Trace);
            EddieSettings = eddieSettings;

            //steal a reference to the ink low settings, it does exist, we dont need to check
            LowInkSettings = eddieSettings;
            //steal a reference to the ink cartridge info, it does exist, we dont need to check
            CartridgeInfo = eddieSettings;
            // LowInkSettings, CartridgeInfo, MiscProperties and EddieSettings are all this one
            // object, so a change made through one is seen through the others.
            MiscProperties = eddieSettings;


            CoreFirmware = new CoreChip<EddieStatus, EddieByteCommand>(contract, DeviceInterface, Trace);
            // Like NetworkSettings, this module depends on FlashPage being created first.
            DeviceInfo = new DeviceInfo<EddieStatus, EddieByteCommand>(contract, FlashPage, DeviceInterface, Trace);
            FactoryDefaults = new FactoryDefaultsModule<EddieStatus, EddieByteCommand>(DeviceInterface, contract, Trace);
            InterfaceFirmware = new InterfaceChip<EddieStatus, EddieByteCommand>(contract, DeviceInterface, Trace);                
            PrintHead = new PrintHead<EddieStatus, EddieByteCommand>(contract, DeviceInterface, Trace);
            UsbSerialNumber = new UsbSerialNumber<EddieStatus, EddieByteCommand>(contract, DeviceInterface, Trace);
        }
    }
}
