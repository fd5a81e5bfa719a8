/*
 * Lists Windows driver store folders whose names begin with the given INF name, lowercased before
 * matching.
 */
using System.Collections.Generic;
using System.IO;

namespace Torlafen.Print.Modules;

public static class DriverStoreAccess
{
  private static string DriverStorePath { get; } = @"C:\Windows\System32\DriverStore\FileRepository";

  public static IEnumerable<string> DriverFolders(string infName)
  {
    return Directory.EnumerateDirectories(DriverStorePath, $"{infName.ToLower()}*");
  }
}
