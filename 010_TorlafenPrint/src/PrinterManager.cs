/*
 * Keeps one shared list of printer objects and builds new ones from registrations that tie a
 * printer type or driver name to a USB vendor and product id. Registrations are added through
 * Register. RefreshPrinterList then reads the visible printers from the factory, keeps only those
 * whose driver is registered and merges them into the list, while GetPrinterFromName returns a
 * cached printer or builds and caches one by type. Every new printer goes through
 * PrinterFromRegistration, which opens a USB connection, constructs the printer with the current
 * trace source and links the two. EnableTracing reaches printers already in the list and those
 * created later.
 */
namespace Torlafen.Print
{
    using Torlafen.Common.Collections;
    using Torlafen.Common.Logging;
    using Torlafen.Print.Registration;
    using Torlafen.Print.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    /// <summary>
    /// A singleton printer manager that can enumerate and create printers.
    /// </summary>
    public sealed class PrinterManager : IManagePrinters
    {
        /// <summary>
        /// Our singleton manager.
        /// </summary>
        private static PrinterManager _instance;

        /// <summary>
        /// Guards creation of the singleton manager.
        /// </summary>
        private static readonly object InstanceLock = new object();

        /// <summary>
        /// Our thread-safe list of printers.
        /// </summary>
        private readonly SynchronizedList<ITorlafenPrinter> _backingPrinters;

        /// <summary>
        /// Gets or sets the trace interface.
        /// </summary>
        private ITrace Trace { get; set; } = new Tracer();

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterManager"/> class.
        /// </summary>
        /// <param name="factory">The factory.</param>
        internal PrinterManager(ICreatePrinters factory)
        {
            // The list is shared by every caller of the singleton and holds every printer the
            // manager knows; GetAllPrinters hands it out, and both lookup and refresh add to it.
            this._backingPrinters = new SynchronizedList<ITorlafenPrinter>(true);

            // Registers these two exception types with the list before any printer is added to it.
            this._backingPrinters.HandleExceptionType<JunkSerialNumberException>();
            this._backingPrinters.HandleExceptionType<UsbSerialException>();

            // The factory supplies both the visible printer entries and the USB connections; the
            // registry starts empty, so no printer can be built until Register has been called for
            // its type or driver.
            this.Factory = factory;
            this.PrinterRegistry = new ConstructorRegistry();
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="PrinterManager"/> class from being created.
        /// Initializes a new instance of the <see cref="PrinterManager"/> class.
        /// </summary>
        private PrinterManager()
            : this(new TorlafenFactory(new RegistryInformation()))
        {
        }

        /// <summary>
        /// Gets the singleton instance of our manager.
        /// </summary>
        public static PrinterManager Instance
        {
            // Created lazily on first access with the default factory; the internal constructor is
            // the way to supply another factory, and an instance made that way is not the one
            // returned here.
            get
            {
                lock (PrinterManager.InstanceLock)
                {
                    if (PrinterManager._instance == null)
                    {
                        PrinterManager._instance = new PrinterManager();
                    }

                    return PrinterManager._instance;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [should refresh printer type].
        /// </summary>
        public bool ShouldRefreshPrinterType { get; set; }

        /// <summary>
        /// Gets or sets the name of the application. Used for tracing.
        /// </summary>
        private string ApplicationName { get; set; }

        /// <summary>
        /// Gets or sets the trace level.
        /// </summary>
        private SourceLevels Level { get; set; }

        /// <summary>
        /// Gets or sets the trace source.
        /// </summary>
        private TraceSource Source { get; set; }

        /// <summary>
        /// Turns on tracing a la TraceSource. All printers created will have tracing turned on.
        /// All printers that have already been created will also have tracing turned on.
        /// </summary>
        /// <param name="source">The source.</param>
        public void EnableTracing(TraceSource source)
        {
            // store the source for use with printers that are created later
            this.Source = source;

            // assign the source to the trace class
            this.Trace.AssociateSource(source);

            // log the version of the dlls in this assembly.
            this.Trace.Info($"Torlafen.Print.dll version {typeof(PrinterManager).Assembly.GetName().Version}");

            // store the application name for later parts
            this.ApplicationName = this.Source.Name;

            // store the current level
            this.Level = source.Switch.Level;

            // turn on tracing for printers already created
            foreach (ITorlafenPrinter p in this._backingPrinters)
            {
                // Printers created before this call got whatever Source held at their creation, so
                // they are switched to the new source here; printers created afterwards receive it
                // through PrinterFromRegistration.
                p.EnableTracing(this.Source);
            }
        }

        /// <summary>
        /// Gets a collection over the printers currently known to the manager.
        /// </summary>
        /// <returns>
        /// A collection of the known printers.
        /// </returns>
        public TorlafenPrinterCollection GetAllPrinters()
        {
            this.Trace.Verbose($"-- GetAllPrinters() --");

            // The collection is built over the live backing list together with the manager's
            // trace, and a new collection object is returned on each call.
            return new TorlafenPrinterCollection(this._backingPrinters, this.Trace);
        }

        /// <summary>
        /// Gets a printer of the type.
        /// </summary>
        /// <typeparam name="TPrinter">The type of the printer.</typeparam>
        /// <param name="printerName">The name of the printer. Used as the identifier of a printer.</param>
        /// <returns>The printer itself; null if no printer was found.</returns>
        public TPrinter GetPrinterFromName<TPrinter>(string printerName) where TPrinter : class, ITorlafenPrinter
        {
            this.Trace.Verbose($"-- GetPrinterFromName<" + typeof(TPrinter).Name + ">(" + printerName + ") --");

            // Attempt to cast the printer to the desired type.
            // Prevents issues if a printer is registered to have a derived class.
            var attemptCast = this._backingPrinters.OfType<TPrinter>().Where(p => p.PrinterName.Equals(printerName)).FirstOrDefault();

            // Short circut if printer already cached.
            if (attemptCast != null)
            {
                // OfType skips printers of other types, so a cached printer with the same name but
                // an unrelated type does not match and a new one is built below; the name match
                // uses string.Equals, which is case-sensitive.
                return attemptCast;
            }

            TPrinter printer = default(TPrinter);

            // If the type has not been registered we don't know how to construct our class
            IRegistration<ITorlafenPrinter> registration = this.PrinterRegistry.GetRegistrationByType(typeof(TPrinter));
            if (registration == null)
            {
                // Lookup here is by the requested type, not by driver name, so asking for an
                // unregistered type fails even if a printer with a matching driver is visible.
                throw new RegistrationException($"Type {typeof(TPrinter)} is not registered. See {nameof(Register)}<TPrinter>() to register.");
            }

            printer = this.PrinterFromRegistration(printerName, registration) as TPrinter;

            // Cache the printer, in case something is listening to changes
            this._backingPrinters.Add(printer);
            return printer;
        }

        /// <summary>
        /// Updates the list with currently visible printers.
        /// </summary>
        /// <returns>
        /// True if the list was updated - result returned from printers.
        /// </returns>
        public bool RefreshPrinterList()
        {
            this.Trace.Verbose($"-- RefreshPrinterList() --");

            // Before we can do anything, we need to read the list of printers
            IEnumerable<PrinterCreationObject> driverObjects;
            // Where is deferred, so the registration filter runs only when ConvertList or
            // CopyChanges enumerates driverObjects, and that still happens inside this try.
            try
            {
                // read driver names from the windows registry
                driverObjects =
                        this.Factory.GetAllPrinterCreationObjects()
                            // Short circut operation - only return printers that can be created
                            .Where(printerObject => this.PrinterRegistry.IsDriverRegistered(printerObject.DriverName));

                // User wants to refresh the list of printers
                if (this.ShouldRefreshPrinterType == true)
                {
                    // swap out the entire list with a new one
                    var privatePrinters = this._backingPrinters.ConvertList(
                        driverObjects,
                        o => this.PrinterFromCreationObject(o));

                    // With ShouldRefreshPrinterType set, a new printer object is built for every
                    // visible registered printer, including names already in the list, and that
                    // whole set is handed to the list.
                    this._backingPrinters.CopyChanges(privatePrinters);
                }
                else
                {
                    // think about this as a delta change, we do not want to refresh printers
                    // just items that have come or gone.
                    this._backingPrinters.CopyChanges(
                        driverObjects,
                        this.PrinterFromCreationObject,
                        check => new PrinterCreationObject(check.Driver.DriverName, check.PrinterName));
                }
            }
            catch (RegistryException)
            {
                // Only a RegistryException becomes false; any other exception from the factory or
                // from building a printer propagates to the caller.
                return false;
            }

            // list was updated!
            return true;
        }

        /// <summary>
        /// Associates a device driver name and vendor/product id at run-time.
        /// </summary>
        /// <param name="registration">Printer configuration.</param>
        public void Register(IRegistration<ITorlafenPrinter> registration)
        {
            // The registration affects later refreshes and lookups; printers already in the list
            // are not rebuilt.
            this.Trace.Verbose($"-- {nameof(Register)}({registration}) --");
            this.PrinterRegistry.Register(registration);
        }

        /// <summary>
        /// Creates a printer from the creation object, determines printer configuration from the registry.
        /// </summary>
        /// <param name="create">The creation object.</param>
        /// <returns>A printer, possibly offline.</returns>
        private ITorlafenPrinter PrinterFromCreationObject(PrinterCreationObject create)
        {
            // RefreshPrinterList calls this only for driver names that passed IsDriverRegistered,
            // so a registration is expected to be found.
            IRegistration<ITorlafenPrinter> reg = this.PrinterRegistry.GetRegistrationByDriver(create.DriverName);
            return this.PrinterFromRegistration(create.PrinterName, reg);
        }

        private ITorlafenPrinter PrinterFromRegistration(string printerName, IRegistration<ITorlafenPrinter> registration)
        {
            // The connection is created first because the printer constructor needs it; Source is
            // null until EnableTracing has been called on the manager.
            var connection = this.Factory.CreateUsbConnection(printerName, registration.Vid, registration.Pid);
            ITorlafenPrinter printer = registration.CreatePrinter(printerName, connection, this.Source);

            // The connection is linked back to the printer only after the printer exists, which
            // completes the two-way association.
            connection.ConnectPrinter(printer);
            return printer;
        }

        /// <summary>
        /// Gets the factory, how do we create printers.
        /// </summary>
        private ICreatePrinters Factory { get; }

        private ConstructorRegistry PrinterRegistry { get; }
    }
}
