// Stand-in for the vendor's native driver-install plug-in, which this repo does not have.
// The result flags of its driver update call.
using System;

namespace Torlafen.Installer.Extensions
{
    [Flags]
    public enum UpdateDriverResults
    {
        Success = 1,
        RebootRequired = 2,
        NoDevicesFound = 4,
    }
}
