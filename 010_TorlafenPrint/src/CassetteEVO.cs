/*
 * Assembles a cassette printer from modules that all talk through one managed device interface and
 * one status contract. The constructor builds the modules in dependency order. Device errors come
 * first, then the flash page that uses them, then the modules that read settings through that
 * flash page. The autoloader has no interface of its own: its status is read and its commands are
 * sent through the printer's interface by way of the contract.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.DeviceInterface;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Autoloader;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.Modules.Ribbon;
using Torlafen.Print.OEM;
using Torlafen.Print.PrinterDefinitions.Autoloader;
using Torlafen.Print.PrinterDefinitions.CassetteEvo;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.Autoloader;
using Torlafen.Print.Printers.CassetteEvo;

namespace Torlafen.Print
{
    public class CassetteEvo : PrinterBase, ICassetteEvoPrinter
    {
        /// <summary>
        /// Always an EmptyProperties instance; nothing in the constructor replaces it.
        /// </summary>
        public IPrinterProperties MiscProperties { get; } = new EmptyProperties();

        public CassetteEvo(StatusContract_CassetteEvo contract, IManagedInterface<CassetteEvoStatus, CassetteEvoByteCommand> deviceInterface, PrintQueueMonitor printQueue, ITrace trace)
            : base(deviceInterface, printQueue, TorlafenDevices.SignatureCassetteEVO.WrapId(), trace)
        {
            // The interface is kept here with its full status and command types, as well as being
            // passed to the base class.
            DeviceInterface = deviceInterface;
            Trace = trace;

            DeviceErrors = new DeviceErrors<CassetteEvoStatus, ErrorFlags_CassetteEvo, CassetteEvoByteCommand>(DeviceInterface, contract, Trace);
            // Must exist before the network, device info, cassette property and ribbon modules,
            // which all take it.
            FlashPage = new ArbitraryFlashPage<CassetteEvoStatus, CassetteEvoByteCommand>(DeviceInterface, DeviceErrors, contract, 4, Trace);
            NetworkSettings = new FlashPageNetworkSettings<CassetteEvoStatus, CassetteEvoByteCommand>(contract, FlashPage, deviceInterface, Trace);
            DeviceInfo = new DeviceInfo<CassetteEvoStatus, CassetteEvoByteCommand>(contract, FlashPage, deviceInterface, Trace);
            CoreFirmware = new CoreChip<CassetteEvoStatus, CassetteEvoByteCommand>(contract, deviceInterface, Trace);
            InterfaceFirmware = new InterfaceChip<CassetteEvoStatus, CassetteEvoByteCommand>(contract, DeviceInterface, Trace);
            UsbSerialNumber = new UsbSerialNumber<CassetteEvoStatus, CassetteEvoByteCommand>(contract, deviceInterface, Trace);
            FactoryDefaults = new FactoryDefaultsModule<CassetteEvoStatus, CassetteEvoByteCommand>(deviceInterface, contract, trace);
            CassetteProperties = new CassettePrinterProperties<CassetteEvoStatus, CassetteEvoByteCommand>(contract, FlashPage, DeviceInterface, Trace);
            Ribbon = new RibbonModule<CassetteEvoStatus, CassetteEvoByteCommand>(contract, FlashPage, DeviceInterface, Trace);

            var autoContract = new ForwardedAutoloaderContract();

            // The autoloader's status comes through contract.GetAutoloaderStatus and its commands
            // go through contract.DoForwardCommand, both on this printer's interface.
            var dependentDevice = new DependentDevice<CassetteEvoStatus, CassetteEvoByteCommand, ForwardedAutoloaderStatus, AutoloaderByteCommand>(
                DeviceInterface,
                contract.GetAutoloaderStatus,
                contract.DoForwardCommand,
                autoContract,
                trace);

            // Created last, so every other module is already set when the autoloader receives this
            // printer.
            AutoloaderDevice = new ForwardedAutoloader(this, dependentDevice, autoContract, Trace);
        }

        public IManagedInterface<CassetteEvoStatus, CassetteEvoByteCommand> DeviceInterface { get; }
        public ITrace Trace { get; }

        public ForwardedAutoloader AutoloaderDevice { get; }
        public ICassettePrinterProperties CassetteProperties { get; }
        public ICoreChip CoreFirmware { get; }
        public IDeviceErrors DeviceErrors { get; }
        public IDeviceInfo DeviceInfo { get; }
        public IFactoryDefaults FactoryDefaults { get; }
        public IArbitraryFlashPage FlashPage { get; }
        public IInterfaceChip InterfaceFirmware { get; }
        public INetworkConnection NetworkSettings { get; }
        public IRibbonModule Ribbon { get; }
        public IUsbSerialNumber UsbSerialNumber { get; }
    }
}
