/*
 * Exposes one registration per rebranded model. Each one pairs a factory lambda, which builds the
 * model from a connection strategy, a print queue and a trace source, with that model's default
 * driver information and a vendor and product identifier. Every getter builds a new registration
 * on each read, so no instance is shared between callers. The model classes built here derive from
 * base printers and override only their code name and driver information.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.OEM.DrariLio;
using Torlafen.Print.OEM.Welvilin;

namespace Torlafen.Print.OEM
{
    public class OemRegistry
    {
        public PrinterRegistration<ILX910Printer> IColor200Registration { get => new(
          (s, name, source) => new IColor200(s, name, source),
          IColor200.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.FromString("0042")
        ); }

        public PrinterRegistration<ILX610Printer> IColor250Registration { get => new(
          (s, name, source) => new IColor250(s, name, source),
          IColor250.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.FromString("0045")
        ); }

        /// <summary>
        /// J2000 and J4000 take their vendor identifier from a parsed string rather than
        /// Vendor_Torlafen. They share that vendor and differ only in product identifier.
        /// </summary>
        public PrinterRegistration<IJ2000Printer> J2000Registration { get => new(
          (s, name, source) => new J2000(s, name, source),
          J2000.DefaultDriver, RegistryId.FromString("0E2E"), RegistryId.FromString("0104")
        ); }

        public PrinterRegistration<IJ4000Printer> J4000Registration { get => new(
          (s, name, source) => new J4000(s, name, source),
          J4000.DefaultDriver, RegistryId.FromString("0E2E"), RegistryId.FromString("00FF")
        ); }

        /// <summary>
        /// The CIJ4800 constructor is protected internal, and this lambda can call it because the
        /// registry sits in the same assembly.
        /// </summary>
        public PrinterRegistration<CIJ4800> CIJ4800Registration { get => new(
          (s, name, source) => new CIJ4800(s, name, source),
          CIJ4800.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.FromString("0050")
        ); }

        public PrinterRegistration<ICassetteEvoPrinter> SmartWriteRegistration
        { get => new(
             (s, name, source) => new SmartWrite_Cassette(s, name, source),
             SmartWrite_Cassette.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.FromString("0048")); }

        /// <summary>
        /// CLP-V8 uses the named Product_Catalyst identifier rather than a parsed string.
        /// </summary>
        public PrinterRegistration<CLPv8> CLPv8Registration { get => new(
          (s, name, source) => new CLPv8(s, name, source),
          CLPv8.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.Product_Catalyst
        ); }
    }
}
