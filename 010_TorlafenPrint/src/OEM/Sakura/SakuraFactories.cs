/*
 * Builds the device factories for the three Sakura models. Each factory is typed with its model's
 * status, byte command and contract types. Each gets its own LegacyStatusPacket Parser, reachable
 * unqualified through the static using, plus a delegate that forwards four arguments to the
 * model's constructor. These are the only factories shown that set PacketParser.
 */
namespace Torlafen.Print.OEM.Sakura
{
    using global::Torlafen.Print.PrinterDefinitions.Cassette;
    using global::Torlafen.Print.PrinterDefinitions.CassetteEvo;
    using global::Torlafen.Print.PrinterDefinitions.Slide;
    using global::Torlafen.Print.Printers.Cassette;
    using global::Torlafen.Print.Printers.CassetteEvo;
    using global::Torlafen.Print.Registration.DeviceFactory;
    using static global::Torlafen.Print.StatusParsing.LegacyStatusPacket;

    public class SakuraFactories : ReflectionSwitcher<SakuraDevices, IDeviceFactory>, ISakuraSwitcher<IDeviceFactory>
    {
        /// <summary>
        /// The cassette model uses the plain Cassette types, while the Evo model below uses its own
        /// CassetteEvo types.
        /// </summary>
        public IDeviceFactory SmartWriteCassette { get; } = new StructStatusPrinterFactory<SmartWrite_Cassette, CassettePrinterStatus, CassettePrinterByteCommand, CassetteContract>
        {
            PacketParser = new Parser(),
            Constructor = (a, b, c, d) => new SmartWrite_Cassette(a, b, c, d)
        };

        public IDeviceFactory SmartWriteCassetteEvo { get; } = new StructStatusPrinterFactory<SmartWrite_CassetteEvo, CassetteEvoStatus, CassetteEvoByteCommand, StatusContract_CassetteEvo>
        {
            PacketParser = new Parser(),
            Constructor = (a, b, c, d) => new SmartWrite_CassetteEvo(a, b, c, d)
        };

        /// <summary>
        /// The slide model pairs Slide2PrinterStatus with the SlidePrinter command and contract
        /// types.
        /// </summary>
        public IDeviceFactory SmartWriteSlide { get; } = new StructStatusPrinterFactory<SmartWrite_Slide, Slide2PrinterStatus, SlidePrinterByteCommand, SlidePrinterContract>
        {
            PacketParser = new Parser(),
            Constructor = (a, b, c, d) => new SmartWrite_Slide(a, b, c, d)
        };
    }
}
