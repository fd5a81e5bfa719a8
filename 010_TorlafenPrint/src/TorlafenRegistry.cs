using Torlafen.Print.Connection;
using Torlafen.Print.Printers;
using Torlafen.Print.Modules;
using Torlafen.Print.Printers.Cassette;
using Torlafen.Print.PrinterDefinitions.LX500;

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
            (c, pq, trace) => new CassettePrinter(c, pq, trace), CassettePrinter.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.Product_Cassette);
        /// <summary>
        /// CassetteEvo Printer Registration.
        /// </summary>
        public PrinterRegistration<ICassetteEvoPrinter> CassetteEvo { get; } = new PrinterRegistration<ICassetteEvoPrinter>((c, pq, trace) => new CassetteEvo(c, pq, trace), Torlafen.Print.CassetteEvo.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.Product_CassetteEvo);
        /// <summary>
        /// Catalyst Printer Registration.
        /// </summary>
        public PrinterRegistration<ICatalystPrinter> Catalyst { get; } = new PrinterRegistration<ICatalystPrinter>((c, pq, trace) => new Catalyst(c, pq, trace), Torlafen.Print.Catalyst.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.Product_Catalyst);
        /// <summary>
        /// Eddie Printer Registration.
        /// </summary>
        public PrinterRegistration<IEddiePrinter> Eddie { get; } = new PrinterRegistration<IEddiePrinter>((c, pq, trace) => new Eddie(c, pq, trace), Torlafen.Print.Eddie.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.Product_Eddie);
        /// <summary>
        /// IP60 Printer Registration.
        /// </summary>
        public PrinterRegistration<IIP60Printer> IP60 { get; } = new PrinterRegistration<IIP60Printer>((c, pq, trace) => new IP60(c, pq, trace), Torlafen.Print.IP60.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.Product_IP60);
        /// <summary>
        /// LX3000 Printer Registration.
        /// </summary>
        public PrinterRegistration<ILX3000Printer> LX3000 { get; } = new PrinterRegistration<ILX3000Printer>((c, pq, trace) => new LX3000(c, pq, trace), Torlafen.Print.LX3000.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.Product_LX3000);
        public PrinterRegistration<ILX500Printer> LX500 { get; } = new PrinterRegistration<ILX500Printer>((c, pq, trace) => new LX500(c, pq, trace), Torlafen.Print.LX500.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.Product_LX500);
        /// <summary>
        /// ILX600Printer Printer Registration.
        /// </summary>
        public PrinterRegistration<ILX600Printer> LX600 { get; } = new PrinterRegistration<ILX600Printer>((c, pq, trace) => new LX600(c, pq, trace), Torlafen.Print.LX600.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.Product_LX600);
        /// <summary>
        /// LX610 Printer Registration.
        /// </summary>
        public PrinterRegistration<ILX610Printer> LX610 { get; } = new PrinterRegistration<ILX610Printer>((c, pq, trace) => new LX610(c, pq, trace), Torlafen.Print.LX610.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.Product_LX610);
        /// <summary>
        /// LX910 Printer Registration.
        /// </summary>
        public PrinterRegistration<ILX910Printer> LX910 { get; } = new PrinterRegistration<ILX910Printer>((c, pq, trace) => new LX910(c, pq, trace), Torlafen.Print.LX910.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.Product_LX910);
        /// <summary>
        /// Slide Printer Registration.
        /// </summary>
        public PrinterRegistration<SlidePrinter> Slide => new PrinterRegistration<SlidePrinter>((c, pq, trace) => new SlidePrinter(c, pq, trace), SlidePrinter.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.Product_Slide);
        /// <summary>
        /// SlideEvo Printer Registration.
        /// </summary>
        public PrinterRegistration<SlideEvoPrinter> SlideEvo => new PrinterRegistration<SlideEvoPrinter>((c, pq, trace) => new SlideEvoPrinter(c, pq, trace), SlideEvoPrinter.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.Product_SlideEvo);
        /// <summary>
        /// RX500 SubType Registration.
        /// </summary>
        public SubTypeRegistration<IRX500Printer, ILX500Printer> RX500(bool checkIni)
        {
            return new SubTypeRegistration<IRX500Printer, ILX500Printer>((s, name, source) => new RX500(s, name, source), LX500, lx500 =>
            {
                if (lx500.HasRfid)
                {
                    return true;
                }
                else if (lx500.CurrentState != SystemStatus.Offline)
                {
                    return false;
                }
                else if (lx500.PrintQueue == null)
                {
                    return false;
                }
                return checkIni && lx500.PrintQueue.GetIniValue("RFID_ENABLED") == "1";
            });
        }
    }
}
