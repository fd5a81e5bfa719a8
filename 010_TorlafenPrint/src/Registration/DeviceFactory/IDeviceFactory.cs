using System.Diagnostics;
using System.Threading.Tasks;
using Torlafen.Print.Connection;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Registration.DeviceFactory
{
	/// <summary>
	/// Builds a device object over a connection and its print queue.
	/// </summary>
	public interface IDeviceFactory
	{
		Task<IDevice> ConstructDevice(IConnectToDevice connection, PrintQueueInstance printQueue, TraceSource trace);
	}

	/// <summary>
	/// Device factory that also gives the constructed device as its own type.
	/// </summary>
	public interface IDeviceFactory<T> : IDeviceFactory
	{
		Task<T> ConstructConstrainedDevice(IConnectToDevice connection, PrintQueueInstance printQueue, TraceSource trace);
	}
}
