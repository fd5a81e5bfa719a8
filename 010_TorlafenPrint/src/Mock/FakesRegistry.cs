using Torlafen.Print.Modules;
using Torlafen.Print.Utilities;
using Torlafen.Print.Connection;

namespace Torlafen.Print.Mock
{
    /// <summary>
    /// Registry containing dummy data useful when unit testing and in the application to avoid dependencies on the registry and installed printers
    /// </summary>
    public partial class FakesRegistry : ITorlafenRegistry
    {
        /// <summary>
        /// No fake of the legacy cassette printer exists, so this registration stays null.
        /// </summary>
        public PrinterRegistration<Printers.Cassette.CassettePrinter> Cassette { get; }

        /// <summary>
        /// Constructs a mocked printer registry for a Cassette Evo printer using a fake Cassette Evo printer
        /// </summary>
        public PrinterRegistration<ICassetteEvoPrinter> CassetteEvo { get; }

        /// <summary>
        /// Constructs a mocked printer registry for a Catalyst printer using a fake Catalyst printer
        /// </summary>
        public PrinterRegistration<ICatalystPrinter> Catalyst { get; }

        /// <summary>
        /// Constructs a mocked printer registry for a Eddie printer using a fake Eddie printer
        /// </summary>
        public PrinterRegistration<IEddiePrinter> Eddie { get; }

        /// <summary>
        /// Constructs a mocked printer registry for a IP60 printer using a fake IP60 printer
        /// </summary>
        public PrinterRegistration<IIP60Printer> IP60 { get; }

        /// <summary>
        /// Constructs a mocked printer registry for a LX3000 printer using a fake LX3000 printer
        /// </summary>
        public PrinterRegistration<ILX3000Printer> LX3000 { get; }

        /// <summary>
        /// Constructs a mocked printer registry for a LX500 printer using a fake LX500 printer
        /// </summary>
        public PrinterRegistration<ILX500Printer> LX500 { get; }

        /// <summary>
        /// Constructs a mocked printer registry for a LX600 printer using a fake LX600 printer
        /// </summary>
        public PrinterRegistration<ILX600Printer> LX600 { get; }

        /// <summary>
        /// Constructs a mocked printer registry for a LX610 printer using a fake LX610 printer
        /// </summary>
        public PrinterRegistration<ILX610Printer> LX610 { get; }

        /// <summary>
        /// Constructs a mocked printer registry for a LX910 printer using a fake LX910 printer
        /// </summary>
        public PrinterRegistration<ILX910Printer> LX910 { get; }

        /// <summary>
        /// No fake of the slide printer exists, so this registration stays null.
        /// </summary>
        public PrinterRegistration<SlidePrinter> Slide { get; }

        /// <summary>
        /// FakeSlideEvoPrinter is not a SlideEvoPrinter, so this registration stays null.
        /// </summary>
        public PrinterRegistration<SlideEvoPrinter> SlideEvo { get; }

        /// <inheritdoc/>
        public SubTypeRegistration<IRX500Printer, ILX500Printer> RX500(bool shouldCheckIni)
        {
            var constructor = new PrinterConstructor<IRX500Printer>((s, name, trace) => new FakeRX500Printer(name.QueueName, "LX500"));
            return new SubTypeRegistration<IRX500Printer, ILX500Printer>
                (constructor, LX500, printer => true);
        }

        /// <inheritdoc/>
        public FakesRegistry()
        {
            var cassetteEvoCtor = new PrinterConstructor<ICassetteEvoPrinter>((s, name, trace) => new FakeCassetteEvoPrinter(name.QueueName, "Cassette Evo"));
            CassetteEvo = new PrinterRegistration<ICassetteEvoPrinter>(cassetteEvoCtor, new FakeDriverInfo() { DriverName = "Cassette Evo" }, RegistryId.Vendor_Torlafen, RegistryId.Product_CassetteEvo);

            var catalystCtor = new PrinterConstructor<ICatalystPrinter>((s, name, trace) => new FakeCatalystPrinter(name.QueueName, "Catalyst"));
            Catalyst = new PrinterRegistration<ICatalystPrinter>(catalystCtor, new FakeDriverInfo() { DriverName = "Catalyst" }, RegistryId.Vendor_Torlafen, RegistryId.Product_Catalyst);

            var eddieCtor = new PrinterConstructor<IEddiePrinter>((s, name, trace) => new FakeEddiePrinter(name.QueueName, "Eddie"));
            Eddie = new PrinterRegistration<IEddiePrinter>(eddieCtor, new FakeDriverInfo() { DriverName = "Eddie" }, RegistryId.Vendor_Torlafen, RegistryId.Product_Eddie);

            var ip60Ctor = new PrinterConstructor<IIP60Printer>((s, name, trace) => new FakeIP60Printer(name.QueueName, "IP60"));
            IP60 = new PrinterRegistration<IIP60Printer>(ip60Ctor, new FakeDriverInfo() { DriverName = "IP60" }, RegistryId.Vendor_Torlafen, RegistryId.Product_IP60);

            var lx3kCtor = new PrinterConstructor<ILX3000Printer>((s, name, trace) => new FakeLX3000Printer(name.QueueName, "LX3000"));
            LX3000 = new PrinterRegistration<ILX3000Printer>(lx3kCtor, new FakeDriverInfo() { DriverName = "LX3000" }, RegistryId.Vendor_Torlafen, RegistryId.Product_LX3000);

            var lx500Ctor = new PrinterConstructor<ILX500Printer>((s, name, trace) => new FakeLX500Printer(name.QueueName, "LX500"));
            LX500 = new PrinterRegistration<ILX500Printer>(lx500Ctor, new FakeDriverInfo() { DriverName = "LX500" }, RegistryId.Vendor_Torlafen, RegistryId.Product_LX500);

            var lx600Ctor = new PrinterConstructor<ILX600Printer>((s, name, trace) => new FakeLX600Printer(name.QueueName, "LX600"));
            LX600 = new PrinterRegistration<ILX600Printer>(lx600Ctor, new FakeDriverInfo() { DriverName = "LX600" }, RegistryId.Vendor_Torlafen, RegistryId.Product_LX600);

            var lx610Ctor = new PrinterConstructor<ILX610Printer>((s, name, trace) => new FakeLX610Printer(name.QueueName, "LX610"));
            LX610 = new PrinterRegistration<ILX610Printer>(lx610Ctor, new FakeDriverInfo() { DriverName = "LX610" }, RegistryId.Vendor_Torlafen, RegistryId.Product_LX610);

            var lx910Ctor = new PrinterConstructor<ILX910Printer>((s, name, trace) => new FakeLX910Printer(name.QueueName, "LX910"));
            LX910 = new PrinterRegistration<ILX910Printer>(lx910Ctor, new FakeDriverInfo() { DriverName = "LX910" }, RegistryId.Vendor_Torlafen, RegistryId.Product_LX910);
        }
    }
}
