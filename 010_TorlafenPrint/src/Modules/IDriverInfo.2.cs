using System.Collections.Generic;
namespace Torlafen.Print.Modules
{
    public interface IDriverInfo
    {
        string DriverName { get; }
        string InfName { get; }

        IEnumerable<DriverStoreInstance> GetDriverStoreVersions();
    }
}
