/*
 * Lists the supported printer models as registrations, each pairing a constructor delegate with
 * the model's driver set and two registry ids. Every property builds a new registration, and a new
 * factory object, on each access. The delegate itself runs only when it is invoked with a device
 * connection, a print queue and a trace source. It passes these to TorlafenRegistry.Construct
 * together with the model's factory.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.OEM.DrariLio;
using Torlafen.Print.OEM.ElveLix;
using Torlafen.Print.OEM.Sakura;
using Torlafen.Print.OEM.Syranex;
using Torlafen.Print.OEM.Welvilin;
using Torlafen.Print.Registration;
using System.Diagnostics;

namespace Torlafen.Print.OEM
{
    public class OemRegistry
    {
        /// <summary>
        /// The type argument of Construct is the concrete model, while the registration is typed by
        /// the printer interface it exposes.
        /// </summary>
        public PrinterRegistration<ILX910Printer> IColor200Registration => new PrinterRegistration<ILX910Printer>(
            (IConnectToDevice s, PrintQueueInstance name, TraceSource source) => TorlafenRegistry.Construct<IColor200>(new ElveLixFactories().IColor200, s, name, source),
            new ElveLixDrivers().IColor200, RegistryId.Vendor_Torlafen, RegistryId.FromString("0042"));

        public PrinterRegistration<ILX610Printer> IColor250Registration => new PrinterRegistration<ILX610Printer>(
                    (IConnectToDevice s, PrintQueueInstance name, TraceSource source) => TorlafenRegistry.Construct<IColor250>(new ElveLixFactories().IColor250, s, name, source),
            new ElveLixDrivers().IColor250, RegistryId.Vendor_Torlafen, RegistryId.FromString("0045"));

        /// <summary>
        /// Unlike most entries, this one and J4000 take their first id from a string instead of
        /// RegistryId.Vendor_Torlafen.
        /// </summary>
        public PrinterRegistration<IJ2000Printer> J2000Registration => new PrinterRegistration<IJ2000Printer>(
            (IConnectToDevice s, PrintQueueInstance name, TraceSource source) => TorlafenRegistry.Construct<J2000>(new SyranexFactories().J2000, s, name, source),
            new SyranexDrivers().J2000, RegistryId.FromString("0E2E"), RegistryId.FromString("0104"));

        public PrinterRegistration<IJ4000Printer> J4000Registration => new PrinterRegistration<IJ4000Printer>(
            (IConnectToDevice s, PrintQueueInstance name, TraceSource source) => TorlafenRegistry.Construct<J4000>(new SyranexFactories().J4000, s, name, source),
            new SyranexDrivers().J4000, RegistryId.FromString("0E2E"), RegistryId.FromString("00FF"));

        /// <summary>
        /// For CIJ4800 the registration and the constructed object share one type.
        /// </summary>
        public PrinterRegistration<CIJ4800> CIJ4800Registration => new PrinterRegistration<CIJ4800>(
            (IConnectToDevice s, PrintQueueInstance name, TraceSource source) => TorlafenRegistry.Construct<CIJ4800>(new DrariLioFactories().CIJ4800, s, name, source),
            new DrariLioDrivers().CIJ4800, RegistryId.Vendor_Torlafen, RegistryId.FromString("0050"));

        public PrinterRegistration<ICassetteEvoPrinter> SmartWriteRegistration => new PrinterRegistration<ICassetteEvoPrinter>(
            (IConnectToDevice s, PrintQueueInstance name, TraceSource source) => TorlafenRegistry.Construct<SmartWrite_CassetteEvo>(new SakuraFactories().SmartWriteCassetteEvo, s, name, source),
            new SakuraDrivers().SmartWriteCassetteEvo, RegistryId.Vendor_Torlafen, RegistryId.FromString("0048"));

        /// <summary>
        /// Here the second id is the named RegistryId.Product_Catalyst rather than one parsed from
        /// a string.
        /// </summary>
        public PrinterRegistration<CLPv8> CLPv8Registration => new PrinterRegistration<CLPv8>(
            (IConnectToDevice s, PrintQueueInstance name, TraceSource source) => TorlafenRegistry.Construct<CLPv8>(new WelvilinFactories().CLPv8, s, name, source),
            new WelvilinDrivers().CLPv8, RegistryId.Vendor_Torlafen, RegistryId.Product_Catalyst);
    }
}
