namespace Torlafen.Print
{
  /// <summary>
  /// The name of a driver installed on a system. A printer driver is an installed instance of a version of a print driver.
  /// </summary>
  internal class DriverName
  {
    private DriverName(string name)
    {
      this.driverName = name;
    }

    private string driverName { get; }

    public static DriverName FromString(string driverName)
    {
      return new DriverName(driverName);
    }
  }
}
