/*
 * A single check that reports whether sending commands to the device is allowed right now.
 */
namespace Torlafen.Print.DeviceInterface.CommandSafety
{
    public interface ICommandSafetyMonitor
    {
        bool ShouldAllowCommands();
    }
}
