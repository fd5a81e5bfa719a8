/*
 * Common shape for driver descriptions that can list their driver store copies.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Torlafen.Print.Modules;

public interface IDriverInfo
{
  string DriverName { get; }

  string InfName { get; }

  IEnumerable<DriverStoreInstance> GetDriverStoreVersions();
}
