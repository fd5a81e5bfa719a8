/*
 * Pairs one driver store folder with the driver version found in it.
 */
using System;

namespace Torlafen.Print.Modules;
public class DriverStoreInstance
{
  internal DriverStoreInstance(string driverDirectory, Version version)
  {
    DriverDirectory = driverDirectory;
    Version = version;
  }

  public string DriverDirectory { get; }

  public Version Version { get; }
}
