/*
 * Describes a device driver by its INF and yields, lazily, each driver store copy's version read
 * from the DriverVer entry of that copy's INF.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.IO;
using Torlafen.Common.Ini;

namespace Torlafen.Print.Modules;

public class DeviceDriverInfo : IDriverInfo
{
  [PublicAPI]
  public DeviceDriverInfo(string driverName, string infName)
  {
    DriverName = driverName;
    InfName = infName;
  }

  public string DriverName { get; }
  
  public string InfName { get; }

  public IEnumerable<DriverStoreInstance> GetDriverStoreVersions()
  {
    var driversInStore = DriverStoreAccess.DriverFolders(InfName);

    foreach (var driver in driversInStore)
    {
      var infPath = Path.Combine(driver, InfName);
      var file = new IniFile(infPath);
      var driverVersion = file.IniReadValue("Version", "DriverVer");
      var driverVersionParts = driverVersion.Split(',');
      // DriverVer holds a date and a version separated by a comma, and only the part after the
      // comma is parsed. A missing comma or a bad version throws during enumeration.
      var versionPart = driverVersionParts[1];

      yield return new DriverStoreInstance(driver, Version.Parse(versionPart));
    }
  }
}
