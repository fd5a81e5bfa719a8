/*
 * Reports a fixed inf name and one driver store entry, made of an empty string and version 1.0.0,
 * and lets DriverName be set.
 */
namespace Torlafen.Print.Mock;

using System.Collections.Generic;
using Torlafen.Print.Modules;

public class FakeDriverInfo : IDriverInfo
{
    public string InfName => "fakedriver.inf";

    public string DriverName { get; set; } = "Fake Driver";

    public IEnumerable<DriverStoreInstance> GetDriverStoreVersions()
    {
        return new List<DriverStoreInstance>
        {
            new DriverStoreInstance(string.Empty, new System.Version("1.0.0"))
        };
    }
}
