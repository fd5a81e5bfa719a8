using System;
using Torlafen.Common.Logging;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Modules
{
   /// <summary>
   /// Base class for device status retrieving modules. This class is responsible for providing helper methods to create and
   /// retrieve a printers status.
   /// </summary>
   /// <typeparam name="TStatus">Status type in which to retrieve</typeparam>
   /// <typeparam name="TCommand">Command type for which we can send.</typeparam>
   public abstract class CachedStateModule<TStatus, TCommand>
   {
      /// <summary>
      /// Creates a cached state module for a <see cref="IPrinterDevice"/> and status data contract type.
      /// </summary>
      /// <param name="printer">The printer to operate on</param>
      /// <param name="trace">Our tracing object</param>
      protected CachedStateModule(IManagedInterface<TStatus, TCommand> printer, ITrace trace)
      {
         Printer = printer;
         Trace = trace;
      }

      /// <summary>
      /// Printer that created this module. Can be used to send commands.
      /// </summary>
      protected IManagedInterface<TStatus, TCommand> Printer { get; }
      protected ITrace Trace { get; }

      /// <summary>
      /// Creates a property for this status module.
      /// </summary>
      /// <typeparam name="T">Type of the property</typeparam>
      /// <param name="name">Name of the property</param>
      /// <param name="getValue">Func to retrieve the property value</param>
      /// <param name="setValue">Func to provide the command to set the printer value</param>
      /// <returns>New <see cref="IPrinterProperty{T}"/> with the specified method references.</returns>
      protected PrinterProperty<TStatus, TCommand, T> CreateProperty<T>(string name, Func<TStatus, T> getValue,
                                                                        Func<T, TCommand> setValue)
      {
         return new PrinterProperty<TStatus, TCommand, T>(name, Printer, getValue, setValue, Trace);
      }

      /// <summary>
      /// Gets the current status of the associated device.
      /// </summary>
      /// <returns>Status of the device</returns>
      protected TStatus GetStatus()
      {
         return Printer.GetCachedStatus();
      }
   }
}
