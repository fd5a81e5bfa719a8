using Torlafen.Print.Connection;
using Torlafen.Print.OEM.DrariLio;
using Torlafen.Print.OEM.Welvilin;
using Torlafen.Print.Registration;
using System.Diagnostics;

namespace Torlafen.Print.OEM
{
    public class OemRegistry
    {
        public PrinterRegistration<ILX910Printer> IColor200Registration => new PrinterRegistration<ILX910Printer>(
            (IConnectToDevice s, PrintQueueInstance name, TraceSource source) => new IColor200(s, name, source),
            IColor200.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.FromString("0042"));

        public PrinterRegistration<ILX610Printer> IColor250Registration => new PrinterRegistration<ILX610Printer>(
                    (IConnectToDevice s, PrintQueueInstance name, TraceSource source) => new IColor250(s, name, source),
            IColor250.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.FromString("0045"));

        public PrinterRegistration<IJ2000Printer> J2000Registration => new PrinterRegistration<IJ2000Printer>(
            (IConnectToDevice s, PrintQueueInstance name, TraceSource source) => new J2000(s, name, source),
            J2000.DefaultDriver, RegistryId.FromString("0E2E"), RegistryId.FromString("0104"));

        public PrinterRegistration<IJ4000Printer> J4000Registration => new PrinterRegistration<IJ4000Printer>(
            (IConnectToDevice s, PrintQueueInstance name, TraceSource source) => new J4000(s, name, source),
            J4000.DefaultDriver, RegistryId.FromString("0E2E"), RegistryId.FromString("00FF"));

        public PrinterRegistration<CIJ4800> CIJ4800Registration => new PrinterRegistration<CIJ4800>(
            (IConnectToDevice s, PrintQueueInstance name, TraceSource source) => new CIJ4800(s, name, source),
            CIJ4800.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.FromString("0050"));

        public PrinterRegistration<ICassetteEvoPrinter> SmartWriteRegistration => new PrinterRegistration<ICassetteEvoPrinter>(
            (IConnectToDevice s, PrintQueueInstance name, TraceSource source) => new SmartWrite_Cassette(s, name, source),
            SmartWrite_Cassette.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.FromString("0048"));

        public PrinterRegistration<CLPv8> CLPv8Registration => new PrinterRegistration<CLPv8>(
            (IConnectToDevice s, PrintQueueInstance name, TraceSource source) => new CLPv8(s, name, source),
            CLPv8.DefaultDriver, RegistryId.Vendor_Torlafen, RegistryId.Product_Catalyst);
    }
}
