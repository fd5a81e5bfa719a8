// Stand-in for the vendor's native driver-install plug-in, which this repo does not have.
// It does nothing to the system and answers as a plug-in that ran.
using System.Threading.Tasks;
using Torlafen.Common.Logging;

namespace Torlafen.Installer.Extensions
{
    public static class TorlafenPlugin
    {
        /// <summary>
        /// Pre-installs the driver package of the given .inf file.
        /// </summary>
        public static Task<bool> InstallPrinter(string infFilePath, ITrace trace)
        {
            trace.Info($"TorlafenPlugin stand-in: InstallPrinter. [Inf: {infFilePath}]");
            return Task.FromResult(true);
        }

        /// <summary>
        /// Updates the driver of the devices with the given hardware id from the given .inf file.
        /// </summary>
        public static Task<UpdateDriverResults> UpdateDriver(string hardwareId, string infFilePath, ITrace trace)
        {
            trace.Info($"TorlafenPlugin stand-in: UpdateDriver. [HardwareID: {hardwareId}] [Inf: {infFilePath}]");
            return Task.FromResult(UpdateDriverResults.Success);
        }
    }
}
