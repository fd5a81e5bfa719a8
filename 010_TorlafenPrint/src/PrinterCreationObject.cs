using System;
using System.Collections.Generic;

namespace Torlafen.Print
{
  /// <summary>
  /// This class is created by the IPrinterConnection factory methods.
  /// It is a summary representation of the Printer,
  /// and is used to create the actual IPrinterConnection that communicates with the Printer.
  /// </summary>
  internal class PrinterCreationObject
  {
    public PrinterCreationObject(string driverName, string printerName)
    {
      DriverName = driverName;
      PrinterName = printerName;
    }

    public string DriverName { get; }

    public string PrinterName { get; }

    public static bool operator ==(PrinterCreationObject a, object b)
    {
      return (object)a != null ? a.Equals(b) : b == null;
    }

    public static bool operator !=(PrinterCreationObject a, object b)
    {
      return (object)a != null ? !a.Equals(b) : b != null;
    }

    public override bool Equals(object obj)
    {
      var printerObj = obj as PrinterCreationObject;
      return printerObj != null && DriverName == printerObj.DriverName && PrinterName == printerObj.PrinterName;
    }

    public override int GetHashCode()
    {
      int hashCode = -1777715208;
      hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(DriverName);
      hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(PrinterName);
      return hashCode;
    }
  }
}
