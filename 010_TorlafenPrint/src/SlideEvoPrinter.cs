/*
 * Assembles a Slide EVO printer from modules that share one device interface, status contract and
 * trace, and exposes each module through a read-only property. The constructor builds them in
 * dependency order. Device errors feed the flash page, which in turn feeds the network settings,
 * device info and ribbon modules, and the ribbon feeds the slide settings.
 */
using System.Data.Common;
using Torlafen.Print.OEM;
using Torlafen.Print.Printers;
using Torlafen.Common.Logging;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Slides;
using Torlafen.Print.Modules.Ribbon;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.Connection;
using Torlafen.Print.Modules.Puffer;
using Torlafen.Print.PrinterDefinitions.SlideEvo;

namespace Torlafen.Print
{
    public class SlideEvoPrinter : PrinterBase, ISlideEvoPrinter
    {
        /// <summary>
        /// Initialised to an EmptyProperties instance before the constructor body runs, so it is
        /// never null on a constructed printer.
        /// </summary>
        public IPrinterProperties MiscProperties { get; } = new EmptyProperties();
        public SlideEvoPrinter(StatusContract_SlideEvo contract, IManagedInterface<SlideEvoStatus, SlideEvoByteCommand> deviceInterface, Printers.PrintQueueMonitor printQueue, ITrace trace)
            : base(deviceInterface, printQueue, TorlafenDevices.SignatureSlideEVO.WrapId<TorlafenDevices>(), trace)
        {
            // Both properties are assigned before any module is built, because every module
            // constructor below reads them. Moving these lines lower would hand the modules null.
            DeviceInterface = deviceInterface;
            Trace = trace;
            DeviceErrors = new DeviceErrors<SlideEvoStatus, ErrorFlags_SlideEvo, SlideEvoByteCommand>(DeviceInterface, contract, Trace);
            // Needs DeviceErrors, so it must follow the previous line.
            FlashPage = new ArbitraryFlashPage<SlideEvoStatus, SlideEvoByteCommand>(DeviceInterface, DeviceErrors, contract, 4, Trace);
            // Network settings, device info and ribbon all take the flash page, so they must be
            // built after it.
            NetworkSettings = new FlashPageNetworkSettings<SlideEvoStatus, SlideEvoByteCommand>(contract, FlashPage, DeviceInterface, Trace);
            CoreFirmware = new CoreChip<SlideEvoStatus, SlideEvoByteCommand>(contract, DeviceInterface, Trace);
            InterfaceFirmware = new InterfaceChip<SlideEvoStatus, SlideEvoByteCommand>(contract, DeviceInterface, Trace);
            DeviceInfo = new DeviceInfo<SlideEvoStatus, SlideEvoByteCommand>(contract, FlashPage, DeviceInterface, Trace);
            FactoryDefaults = new FactoryDefaultsModule<SlideEvoStatus, SlideEvoByteCommand>(DeviceInterface, contract, Trace);
            PufferSettings = new PufferModule<SlideEvoStatus, SlideEvoByteCommand>(contract, DeviceInterface, Trace);
            Ribbon = new RibbonModule<SlideEvoStatus, SlideEvoByteCommand>(contract, FlashPage, DeviceInterface, Trace);
            UsbSerialNumber = new UsbSerialNumber<SlideEvoStatus, SlideEvoByteCommand>(contract, DeviceInterface, Trace);
            // Takes the ribbon module, so it has to be the last one built.
            Settings = new SlideProperties<SlideEvoStatus, SlideEvoByteCommand>(contract, DeviceInterface, Ribbon, Trace);
        }
        public IManagedInterface<SlideEvoStatus, SlideEvoByteCommand> DeviceInterface { get; }
        public ITrace Trace { get; }

        public ICoreChip CoreFirmware { get; }
        public IDeviceErrors DeviceErrors { get; }
        public IDeviceInfo DeviceInfo { get; }
        public IFactoryDefaults FactoryDefaults { get; }
        public IArbitraryFlashPage FlashPage { get; }
        public IInterfaceChip InterfaceFirmware { get; }
        public INetworkConnection NetworkSettings { get; }
        public IPufferModule PufferSettings { get; }
        public IRibbonModule Ribbon { get; }
        public ISlideProperties Settings { get; }
        public IUsbSerialNumber UsbSerialNumber { get; }
    }
}
