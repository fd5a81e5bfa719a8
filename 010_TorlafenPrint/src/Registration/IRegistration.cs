/*
 * Describes a printer registration: driver info, Vid and Pid ids, registered type, and a printer
 * factory.
 */
using System;

using Torlafen.Print.Connection;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Registration
{
  /// <summary>
  /// Because TPrinter is covariant, a registration of a derived printer can stand in for a
  /// base-printer one.
  /// </summary>
  public interface IRegistration<out TPrinter>
      where TPrinter : class, ITorlafenPrinter
  {
    DriverInfo DriverInfo { get; }

    RegistryId Pid { get; }

    Type TypeRegistered { get; }

    RegistryId Vid { get; }

    TPrinter CreatePrinter(
        string printerName,
        IPrinterConnection connection,
        System.Diagnostics.TraceSource trace);

    bool IsTypeRegistered(Type type);
  }
}
