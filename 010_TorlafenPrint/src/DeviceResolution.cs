/*
 * Pairs a device connection with the task that resolves which device sits behind it, so callers
 * can await the result and still reach the connection.
 */
namespace Torlafen.Print
{
    using Torlafen.Print.Connection;
    using Torlafen.Print.Printers;
    using System.Threading.Tasks;

    internal class DeviceResolution
    {
        internal DeviceResolution(Task<IDevice> resolutionTask, IConnectToDevice connection)
        {
            this.ResolutionTask = resolutionTask;
            this.Connection = connection;
        }

        internal IConnectToDevice Connection { get; }

        internal Task<IDevice> ResolutionTask { get; }
    }
}
