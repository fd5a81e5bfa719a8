/*
 * Builds one driver factory per supported printer model and exposes each as a get-only property,
 * created once for each instance of the class. Most models use StructStatusPrinterFactory, typed
 * by the model's driver class, status struct, byte command and status contract. Its Constructor
 * delegate passes four arguments unchanged and in the same order to the driver's constructor. The
 * cassette and slide models also set a PacketParser. LX500 adds a subtype check that reads the
 * static CheckIniForSubtypes flag. FreddieDebug uses a read-only factory whose constructor takes
 * two arguments.
 */
using Torlafen.Print.DeviceInterface;
using Torlafen.Print.OEM;
using Torlafen.Print.PrinterDefinitions.Cassette;
using Torlafen.Print.PrinterDefinitions.CassetteEvo;
using Torlafen.Print.PrinterDefinitions.Catalyst;
using Torlafen.Print.PrinterDefinitions.DateCoder;
using Torlafen.Print.PrinterDefinitions.Eddie;
using Torlafen.Print.PrinterDefinitions.IP60;
using Torlafen.Print.PrinterDefinitions.LX3000;
using Torlafen.Print.PrinterDefinitions.LX500;
using Torlafen.Print.PrinterDefinitions.LX600;
using Torlafen.Print.PrinterDefinitions.LX610;
using Torlafen.Print.PrinterDefinitions.LX910;
using Torlafen.Print.PrinterDefinitions.Slide;
using Torlafen.Print.PrinterDefinitions.SlideEvo;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.Cassette;
using Torlafen.Print.Printers.CassetteEvo;
using Torlafen.Print.Printers.EddieDefinitions;
using Torlafen.Print.Printers.Freddie;
using Torlafen.Print.Printers.IP60Definitions;
using Torlafen.Print.Printers.LX500Definitions;
using Torlafen.Print.Printers.LX520;
using Torlafen.Print.Printers.LX600Definitions;
using Torlafen.Print.Printers.LX610Definitions;
using Torlafen.Print.Printers.LX910Definitions;
using Torlafen.Print.Registration;
using Torlafen.Print.Registration.DeviceFactory;
using static Torlafen.Print.StatusParsing.LegacyStatusPacket;

namespace Torlafen.Print
{
    /// <summary>
    /// Property names match TorlafenPlugAndPlayId one for one. Both classes derive from
    /// ReflectionSwitcher over TorlafenDevices and implement ITorlafenModelSwitch, differing only
    /// in the value type they hold per model.
    /// </summary>
    public class TorlafenDeviceFactories : ReflectionSwitcher<TorlafenDevices, IDeviceFactory>, ITorlafenModelSwitch<IDeviceFactory>
    {
        /// <summary>
        /// Being static, this flag is shared by every instance and is false by default. The LX500
        /// subtype lambda reads it each time it runs, not when the factory is built, so setting it
        /// later still changes later checks.
        /// </summary>
        public static bool CheckIniForSubtypes { get; set; } = false;

        public IDeviceFactory Catalyst { get; } =
            new StructStatusPrinterFactory<Catalyst, CatalystStatus, CatalystByteCommand, StatusContract_Catalyst>()
            {

                Constructor = (a, b, c, d) => new Catalyst(a, b, c, d),
            };

        public IDeviceFactory DateCoder { get; } =
            new StructStatusPrinterFactory<DateCoderDevice, DateCoderStatusStruct, DateCoderByteCommand, StatusContractDateCoder>()
            {
                Constructor = (a, b, c, d) => new DateCoderDevice(a, b, c, d),
            };

        public IDeviceFactory Eddie { get; } =
            new StructStatusPrinterFactory<Eddie, EddieStatus, EddieByteCommand, StatusContractEddie>()
            {

                Constructor = (a, b, c, d) => new Eddie(a, b, c, d),
            };

        /// <summary>
        /// Freddie is the one printer model here with its own factory class instead of a
        /// generically typed one.
        /// </summary>
        public IDeviceFactory Freddie { get; } = new FreddieDeviceFactory();

        /// <summary>
        /// Built with ReadOnlyDeviceFactory, which takes only the driver type, with no status
        /// struct, byte command or contract, and whose Constructor receives two arguments instead
        /// of four.
        /// </summary>
        public IDeviceFactory FreddieDebug { get; } = new ReadOnlyDeviceFactory<FreddieDebugDevice>()
        {

            Constructor = (a, b) => new FreddieDebugDevice(a, b),
        };

        public IDeviceFactory IP60 { get; } =
            new StructStatusPrinterFactory<IP60, IP60Status, IP60ByteCommand, StatusContractIP60>()
            {

                Constructor = (a, b, c, d) => new IP60(a, b, c, d),
            };

        public IDeviceFactory LX3000 { get; } =
            new StructStatusPrinterFactory<LX3000, LX3000Status, LX3000ByteCommand, LX3000Contract>()
            {

                Constructor = (a, b, c, d) => new LX3000(a, b, c, d),
            };

        /// <summary>
        /// RegisterSubType gets RX500Printer.FromLX500 as a converter and RX500Printer.IsRX as the
        /// test on an LX500Printer. The property holds the value returned by that call, not the
        /// bare factory built by the initializer.
        /// </summary>
        public IDeviceFactory LX500 { get; } =
            new StructStatusPrinterFactory<LX500Printer, LX500Status, LX500ByteCommand, StatusContractLX500>()
            {
                Constructor = (a, b, c, d) => new LX500Printer(a, b, c, d),
            }.RegisterSubType<LX500Printer>(
                RX500Printer.FromLX500,
                lx500 => RX500Printer.IsRX(lx500, CheckIniForSubtypes)
            );

        /// <summary>
        /// LX520 reuses the LX500 status struct, byte command and contract, differs only in the
        /// driver class it builds, and registers no subtype.
        /// </summary>
        public IDeviceFactory LX520 { get; } =
            new StructStatusPrinterFactory<LX520Printer, LX500Status, LX500ByteCommand, StatusContractLX500>()
            {

                Constructor = (a, b, c, d) => new LX520Printer(a, b, c, d),
            };

        public IDeviceFactory LX600 { get; } =
            new StructStatusPrinterFactory<LX600, LX600Status, LX600ByteCommand, StatusContractLX600>()
            {

                Constructor = (a, b, c, d) => new LX600(a, b, c, d),
            };

        public IDeviceFactory LX610 { get; } =
            new StructStatusPrinterFactory<LX610, LX610Status, LX610ByteCommand, StatusContractLX610>()
            {

                Constructor = (a, b, c, d) => new LX610(a, b, c, d),
            };

        public IDeviceFactory LX910 { get; } =
            new StructStatusPrinterFactory<LX910, LX910Status, LX910ByteCommand, StatusContractLX910>()
            {

                Constructor = (a, b, c, d) => new LX910(a, b, c, d),
            };

        /// <summary>
        /// RX500, SignatureAutoloader and SignatureAutoloaderEVO hold null, so callers must cope
        /// with a missing factory for these models. The only RX500 code reached from this class is
        /// the LX500 subtype check.
        /// </summary>
        public IDeviceFactory RX500 { get; } = null;

        public IDeviceFactory SignatureAutoloader { get; } = null;

        public IDeviceFactory SignatureAutoloaderEVO { get; } = null;

        /// <summary>
        /// The cassette and slide factories, unlike the others, also set PacketParser to a new
        /// Parser instance; the three below name it by its full StatusParsing.LegacyStatusPacket
        /// path.
        /// </summary>
        public IDeviceFactory SignatureCassette { get; } =
            new StructStatusPrinterFactory<CassettePrinter, CassettePrinterStatus, CassettePrinterByteCommand, CassetteContract>
            {
                PacketParser = new Parser(),
                Constructor = (a, b, c, d) => new CassettePrinter(a, b, c, d),
            };

        public IDeviceFactory SignatureCassetteEVO { get; } =
            new StructStatusPrinterFactory<
                CassetteEvo,
                CassetteEvoStatus,
                CassetteEvoByteCommand,
                StatusContract_CassetteEvo
            >
            {
                PacketParser = new StatusParsing.LegacyStatusPacket.Parser(),

                Constructor = (a, b, c, d) => new CassetteEvo(a, b, c, d),
            };

        public IDeviceFactory SignatureSlide { get; } =
            new StructStatusPrinterFactory<SlidePrinter, Slide2PrinterStatus, SlidePrinterByteCommand, SlidePrinterContract>
            {
                PacketParser = new StatusParsing.LegacyStatusPacket.Parser(),
                Constructor = (a, b, c, d) => new SlidePrinter(a, b, c, d),
            };

        public IDeviceFactory SignatureSlideEVO { get; } =
            new StructStatusPrinterFactory<
                SlideEvoPrinter,
                SlideEvoStatus,
                SlideEvoByteCommand,
                StatusContract_SlideEvo
            >
            {
                PacketParser = new StatusParsing.LegacyStatusPacket.Parser(),

                Constructor = (a, b, c, d) => new SlideEvoPrinter(a, b, c, d),
            };
    }
}
