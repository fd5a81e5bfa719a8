/*
 * Lists a printer registration for each supported model, pairing a factory-backed constructor with
 * its driver info and Torlafen vendor and product ids. Most registrations are get-only
 * auto-properties, created once per registry instance. Cassette, Slide and SlideEvo are
 * expression-bodied and return a new registration on every read. Each constructor delegate goes
 * through Construct, which blocks the calling thread until the chosen factory finishes its
 * asynchronous device construction and then casts the result to the requested type. RX500 is built
 * on demand as a conditional subtype of the LX500 registration.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Printers;
using Torlafen.Print.Modules;
using Torlafen.Print.Printers.Cassette;
using Torlafen.Print.PrinterDefinitions.LX500;
using Torlafen.Print.Registration;
using Torlafen.Print.Registration.DeviceFactory;
using System.Diagnostics;

namespace Torlafen.Print
{
    /// <summary>
    /// All available printers Registerations/Constructors.
    /// </summary>
    public class TorlafenRegistry : ITorlafenRegistry
    {
        /// <summary>
        /// Cassette Printer Registration.
        /// </summary>
        public PrinterRegistration<CassettePrinter> Cassette => new PrinterRegistration<CassettePrinter>(
            (c, pq, trace) => Construct<CassettePrinter>(Factories.SignatureCassette, c, pq, trace), TorlafenDrivers.Instance.SignatureCassette, RegistryId.Vendor_Torlafen, RegistryId.Product_Cassette);
        /// <summary>
        /// CassetteEvo Printer Registration.
        /// </summary>
        public PrinterRegistration<ICassetteEvoPrinter> CassetteEvo { get; } = new PrinterRegistration<ICassetteEvoPrinter>((c, pq, trace) => Construct<ICassetteEvoPrinter>(Factories.SignatureCassetteEVO, c, pq, trace), TorlafenDrivers.Instance.SignatureCassetteEVO, RegistryId.Vendor_Torlafen, RegistryId.Product_CassetteEvo);
        /// <summary>
        /// Catalyst Printer Registration.
        /// </summary>
        public PrinterRegistration<ICatalystPrinter> Catalyst { get; } = new PrinterRegistration<ICatalystPrinter>((c, pq, trace) => Construct<ICatalystPrinter>(Factories.Catalyst, c, pq, trace), TorlafenDrivers.Instance.Catalyst, RegistryId.Vendor_Torlafen, RegistryId.Product_Catalyst);
        /// <summary>
        /// Eddie Printer Registration.
        /// </summary>
        public PrinterRegistration<IEddiePrinter> Eddie { get; } = new PrinterRegistration<IEddiePrinter>((c, pq, trace) => Construct<IEddiePrinter>(Factories.Eddie, c, pq, trace), TorlafenDrivers.Instance.Eddie, RegistryId.Vendor_Torlafen, RegistryId.Product_Eddie);
        /// <summary>
        /// IP60 Printer Registration.
        /// </summary>
        public PrinterRegistration<IIP60Printer> IP60 { get; } = new PrinterRegistration<IIP60Printer>((c, pq, trace) => Construct<IIP60Printer>(Factories.IP60, c, pq, trace), TorlafenDrivers.Instance.IP60, RegistryId.Vendor_Torlafen, RegistryId.Product_IP60);
        /// <summary>
        /// LX3000 Printer Registration.
        /// </summary>
        public PrinterRegistration<ILX3000Printer> LX3000 { get; } = new PrinterRegistration<ILX3000Printer>((c, pq, trace) => Construct<ILX3000Printer>(Factories.LX3000, c, pq, trace), TorlafenDrivers.Instance.LX3000, RegistryId.Vendor_Torlafen, RegistryId.Product_LX3000);
        /// <summary>
        /// Stored once per registry, this instance is also the base handed to RX500, which copies
        /// its driver info, vendor id and product id.
        /// </summary>
        public PrinterRegistration<ILX500Printer> LX500 { get; } = new PrinterRegistration<ILX500Printer>((c, pq, trace) => Construct<ILX500Printer>(Factories.LX500, c, pq, trace), TorlafenDrivers.Instance.LX500, RegistryId.Vendor_Torlafen, RegistryId.Product_LX500);
        /// <summary>
        /// ILX600Printer Printer Registration.
        /// </summary>
        public PrinterRegistration<ILX600Printer> LX600 { get; } = new PrinterRegistration<ILX600Printer>((c, pq, trace) => Construct<ILX600Printer>(Factories.LX600, c, pq, trace), TorlafenDrivers.Instance.LX600, RegistryId.Vendor_Torlafen, RegistryId.Product_LX600);
        /// <summary>
        /// LX610 Printer Registration.
        /// </summary>
        public PrinterRegistration<ILX610Printer> LX610 { get; } = new PrinterRegistration<ILX610Printer>((c, pq, trace) => Construct<ILX610Printer>(Factories.LX610, c, pq, trace), TorlafenDrivers.Instance.LX610, RegistryId.Vendor_Torlafen, RegistryId.Product_LX610);
        /// <summary>
        /// LX910 Printer Registration.
        /// </summary>
        public PrinterRegistration<ILX910Printer> LX910 { get; } = new PrinterRegistration<ILX910Printer>((c, pq, trace) => Construct<ILX910Printer>(Factories.LX910, c, pq, trace), TorlafenDrivers.Instance.LX910, RegistryId.Vendor_Torlafen, RegistryId.Product_LX910);
        /// <summary>
        /// Slide Printer Registration.
        /// </summary>
        public PrinterRegistration<SlidePrinter> Slide => new PrinterRegistration<SlidePrinter>((c, pq, trace) => Construct<SlidePrinter>(Factories.SignatureSlide, c, pq, trace), TorlafenDrivers.Instance.SignatureSlide, RegistryId.Vendor_Torlafen, RegistryId.Product_Slide);
        /// <summary>
        /// SlideEvo Printer Registration.
        /// </summary>
        public PrinterRegistration<SlideEvoPrinter> SlideEvo => new PrinterRegistration<SlideEvoPrinter>((c, pq, trace) => Construct<SlideEvoPrinter>(Factories.SignatureSlideEVO, c, pq, trace), TorlafenDrivers.Instance.SignatureSlideEVO, RegistryId.Vendor_Torlafen, RegistryId.Product_SlideEvo);
        /// <summary>
        /// RX500 SubType Registration.
        /// </summary>
        public SubTypeRegistration<IRX500Printer, ILX500Printer> RX500(bool checkIni)
        {
            // The RX500 constructor builds a plain LX500Printer through the LX500 factory and then
            // converts it with RX500Printer.FromLX500. Each call to this method returns a new
            // registration with its own condition, capturing the checkIni value passed in.
            return new SubTypeRegistration<IRX500Printer, ILX500Printer>((s, name, source) => RX500Printer.FromLX500(Construct<LX500Printer>(Factories.LX500, s, name, source)), LX500, lx500 =>
            {
                // A printer reporting RFID hardware selects the RX500 whatever its state or
                // settings.
                if (lx500.HasRfid)
                {
                    return true;
                }
                else if (lx500.CurrentState != SystemStatus.Offline)
                {
                    // An online printer without RFID stays an LX500; only an offline printer goes
                    // on to the print queue settings.
                    return false;
                }
                else if (lx500.PrintQueue == null)
                {
                    // With no print queue there is no INI value to consult, so an offline printer
                    // without RFID stays an LX500.
                    return false;
                }
                // Example: an offline printer with checkIni true and RFID_ENABLED read as "1"
                // gives true. With checkIni false, a null Behavior (through ?.) or any other INI
                // value, the result is false.
                return checkIni && lx500.PrintQueue.Behavior?.GetIniValue("RFID_ENABLED") == "1";
            });
        }

        /// <summary>
        /// Static, so every registry instance and the static Construct method share one set of
        /// device factories.
        /// </summary>
        private static TorlafenDeviceFactories Factories { get; } = new TorlafenDeviceFactories();

        // The models are built by their current-generation factories, which also read the first status.
        internal static T Construct<T>(IDeviceFactory factory, IConnectToDevice connection, PrintQueueInstance printQueue, TraceSource trace)
            => (T)factory.ConstructDevice(connection, printQueue, trace).GetAwaiter().GetResult();
    }
}
