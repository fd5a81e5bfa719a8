using Torlafen.Print.Registration;
using System.Diagnostics;

namespace Torlafen.Print
{
    /// <summary>
    /// Interface to the printer management system
    /// </summary>
    public interface IManagePrinters
    {
        bool ShouldRefreshPrinterType { get; set; }

        /// <summary>
        /// Put our instance into trace mode for developer debugging.
        /// </summary>
        void EnableTracing(TraceSource source);

        /// <summary>
        /// Returns all printers based on our internal knowledge of all our printers of all types.
        /// </summary>
        /// <returns></returns>
        TorlafenPrinterCollection GetAllPrinters();

        /// <summary>
        /// Gets all of the printer type only corresponding to the given type. Returns null if no user-defined names exists.
        /// </summary>
        /// <returns></returns>
        TPrinter GetPrinterFromName<TPrinter>(string printerName) where TPrinter : class, ITorlafenPrinter;

        /// <summary>
        /// Updates the internal knowledge of printers that may have been attached/detached.
        /// Remarks: Synchronous, but cannot be cancelled. Certaintly not a quick operation
        /// </summary>
        /// <returns></returns>
        bool RefreshPrinterList();

        /// <summary>
        /// Registers a specific interface that will apply to all printers. This allows
        /// one to register extending interfaces as well.
        /// </summary>
        /// <param name="registration"></param>
        void Register(IRegistration<ITorlafenPrinter> registration);
    }
}
