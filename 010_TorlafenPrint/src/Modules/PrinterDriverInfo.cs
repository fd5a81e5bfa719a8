/*
 * Describes a printer driver by its DLL, INF and INI names. Store versions come from the DLL's
 * file version in each matching store folder, and the installed version is asked of the spooler
 * through WinSpool.
 */
using JetBrains.Annotations;
using Torlafen.Print.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Torlafen.Print.Modules;

public class PrinterDriverInfo : IDriverInfo
{
  [PublicAPI]
  public PrinterDriverInfo(string driverName, string dllString, string infName, string iniName)
  {
    InfName = infName;
    DllString = dllString;
    DriverName = driverName;
    IniName = iniName;
  }

  public string DllString { get; }

  public string DriverName { get; }
  
  public string InfName { get; }

  public string IniName { get; }

  public IEnumerable<DriverStoreInstance> GetDriverStoreVersions()
  {
    var driversInStore = DriverStoreAccess.DriverFolders(InfName);

    // Store folders keep the DLL in an architecture subfolder chosen by OS bitness, and folders
    // lacking the DLL are skipped.
    var architectureDirectory = Environment.Is64BitOperatingSystem ? "amd64" : "i386";
    var driverStoreVersionOfDll = new List<DriverStoreInstance>();

    foreach (var driver in driversInStore)
    {
      var dllPath = Path.Combine(driver, architectureDirectory, DllString);

      if (File.Exists(dllPath))
      {
        var driverVersion = FileVersionInfo.GetVersionInfo(dllPath);
        var version = Version.TryParse(driverVersion.FileVersion, out var parsed) ? parsed : new Version(driverVersion.FileMajorPart, driverVersion.FileMinorPart, driverVersion.FileBuildPart, driverVersion.FilePrivatePart);

        driverStoreVersionOfDll.Add(new DriverStoreInstance(driver, version));
      }
    }

    return driverStoreVersionOfDll;
  }

  public Version? GetDriverVersion()
  {
    try
    {
      // Any failure in the lookup is reported as null rather than thrown.
      return WinSpool.GetDriverVersion(DllString);
    }
    catch (Exception)
    {
      return null;
    }
  }
}
