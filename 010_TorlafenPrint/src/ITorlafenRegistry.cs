using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Utilities;

namespace Torlafen.Print
{
    /// <summary>
    /// Describes a printer type that can be constructed, but is a part of a registration in a <see cref="ITorlafenRegistry"/> whose printers share a driver info.
    /// </summary>
    /// <typeparam name="TPrinter"></typeparam>
    public interface IRegistration<out TPrinter>
        where TPrinter : class, ITorlafenPrinter
    {
        /// <summary>
        /// Instructions about how to build the printer.
        /// </summary>
        PrinterConstructor<TPrinter> Constructor { get; }

        /// <summary>
        /// Driver information for a printer registration. Replaces information from Branding/LX1kCredentials.ini files.
        /// </summary>
        IDriverInfo DriverInfo { get; }

        /// <summary>
        /// Type that will be constructed when this printer is created.
        /// </summary>
        Type TypeRegistered { get; }

        /// <summary>
        /// Vendor ID associated with this printer.
        /// </summary>
        RegistryId Vid { get; }

        /// <summary>
        /// Product ID associated with this printer.
        /// </summary>
        RegistryId Pid { get; }

        /// <summary>
        /// Creates an instance of the printer given the data necessary to do so, as if done normally through <see cref="ITorlafenRegistry"/>.
        /// </summary>
        Task<ITorlafenPrinter> ConstructCalviTiasync(IConnectToDevice connection, PrintQueueInstance printQueue, ITrace trace);

        /// <summary>
        /// For a printer that returns true from <see cref="IsTypeRegistered"/>,
        /// determines which sub type registration to use to create it.
        /// </summary>
        IRegistration<TPrinter> GetSubTypeRegistration(ITorlafenPrinter printer);

        /// <summary>
        /// Whether or not the registration is also registered for the given type.
        /// </summary>
        bool IsTypeRegistered(Type type);
    }

    /// <summary>
    /// Registry that describes the mapping of Torlafen <see cref="ITorlafenPrinter"/> objects to <see cref="PrinterType"/> objects,
    /// so that a consumer may create new instances of certain printers.
    /// </summary>
    public interface ITorlafenRegistry
    {
        /// <summary>
        /// Registration to create, or determine the creation of, produce the various Cassette printer packages.
        /// </summary>
        PrinterRegistration<Printers.Cassette.CassettePrinter> Cassette { get; }

        /// <summary>Registration to create any Cassette Evo printer type.</summary>
        PrinterRegistration<ICassetteEvoPrinter> CassetteEvo { get; }

        /// <summary>Registration to create any Catalyst printer type.</summary>
        PrinterRegistration<ICatalystPrinter> Catalyst { get; }

        /// <summary>Registration to create any Eddie printer type.</summary>
        PrinterRegistration<IEddiePrinter> Eddie { get; }

        /// <summary>Registration to create any IP60 printer type.</summary>
        PrinterRegistration<IIP60Printer> IP60 { get; }

        /// <summary>Registration to create any LX3000 printer type.</summary>
        PrinterRegistration<ILX3000Printer> LX3000 { get; }

        /// <summary>Registration to create any LX500 printer type.</summary>
        PrinterRegistration<ILX500Printer> LX500 { get; }

        /// <summary>Registration to create any LX600 printer type.</summary>
        PrinterRegistration<ILX600Printer> LX600 { get; }

        /// <summary>Registration to create any LX610 printer type.</summary>
        PrinterRegistration<ILX610Printer> LX610 { get; }

        /// <summary>Registration to create any LX910 printer type.</summary>
        PrinterRegistration<ILX910Printer> LX910 { get; }

        /// <summary>Registration to create any Slide printer type.</summary>
        PrinterRegistration<SlidePrinter> Slide { get; }

        /// <summary>Registration to create any SlideEvo printer type.</summary>
        PrinterRegistration<SlideEvoPrinter> SlideEvo { get; }

        /// <summary>Registration to create any RX500 printer type. Overrides <see cref="ITorlafenRegistry.LX500" /> registration if supported by driver, but can't be registered on its own.</summary>
        SubTypeRegistration<IRX500Printer, ILX500Printer> RX500(bool shouldCheckIni);
    }
}
