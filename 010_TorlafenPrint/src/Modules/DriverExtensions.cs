/*
 * Builds a printer driver's INI path under common application data; other driver kinds get an
 * empty string.
 */
using Torlafen.Common.Ini;
using System;
using System.IO;

namespace Torlafen.Print.Modules;

public static class DriverExtensions
{
  public static string GetIniPath(this IDriverInfo driverInfo)
  {
    if (driverInfo is not PrinterDriverInfo printerDriverInfo)
      return "";

    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PTI", "Drivers", printerDriverInfo.DriverName, printerDriverInfo.IniName);
  }
}
