/*
 * Builds printer connections and lists installed printers. Each printer name from the injected
 * system information is paired with its driver name as a PrinterCreationObject. Lookups go through
 * ISystemInformation, so the registry source can be swapped.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using System.Collections.Generic;

namespace Torlafen.Print
{
  /// <summary>
  /// This class implements the ICreatePrinters interface
  /// </summary>
  internal class TorlafenFactory : ICreatePrinters
  {
    public TorlafenFactory(ISystemInformation systemInfo)
    {
      SystemInfo = systemInfo;
    }

    private ISystemInformation SystemInfo { get; }

    public IPrinterConnection CreateUsbConnection(string printerName, RegistryId vid, RegistryId pid)
    {
      // A new connection and USB strategy are built on every call; nothing is cached or reused.
      return new PrinterConnection(printerName, new UsbConnectionStrategy(printerName, vid, pid));
    }

    public IEnumerable<PrinterCreationObject> GetAllPrinterCreationObjects()
    {
      TracerST.Instance.Verbose("[TRACE] Get All Printer Creation Objects");

      var printerCreationObjects = new List<PrinterCreationObject>();

      var systemPrinterNames = SystemInfo.GetAllPrinterNames();
      foreach (var printerName in systemPrinterNames)
      {
        // Every installed name gets one entry, whatever the driver lookup returns.
        var driverName = SystemInfo.GetDriverFromPrinterName(printerName);
        printerCreationObjects.Add(new PrinterCreationObject(driverName, printerName));
      }

      return printerCreationObjects;
    }
  }
}
