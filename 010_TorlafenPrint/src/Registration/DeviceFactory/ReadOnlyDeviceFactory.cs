/*
 * Builds a device that receives only a SimpleConnectionMonitor, as IForwardReadData, and a tracer;
 * no status cache, parser or safety monitor is created. When Constructor is null,
 * ReflectionConstruct falls back to a public TDevice constructor taking (IForwardReadData,
 * ITrace).
 */
using System;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.DeviceInterface;
using Torlafen.Print.DeviceInterface.DataInput;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Registration.DeviceFactory
{
	public class ReadOnlyDeviceFactory<TDevice> : IDeviceFactory<TDevice> where TDevice : IDevice
	{
		public Func<IForwardReadData, ITrace, TDevice> Constructor { get; set; } = null;

		public async Task<TDevice> ConstructConstrainedDevice(
			Connection.IConnectToDevice connection,
			PrintQueueInstance printQueue,
			System.Diagnostics.TraceSource traceSource)
		{
			// The tracer name is prefixed "FreddieDebug: " whatever TDevice is.
			var trace = new NameScopeTracer("FreddieDebug: " + connection.GetInterfaceName());
			trace.AssociateSource(traceSource);
		
			IForwardReadData connectionMonitor = new SimpleConnectionMonitor(connection, trace);

			var device = ReflectionConstruct.CoerceDelegate(
				Constructor, 
				connectionMonitor,
				trace);

			// The device is returned only after its first status update completes.
			await device.UpdateStatusAsync().ConfigureAwait(false);

			return device;
		}

		public async Task<IDevice> ConstructDevice(
			Connection.IConnectToDevice connection,
			PrintQueueInstance printQueue,
			System.Diagnostics.TraceSource trace)
		{
			return await ConstructConstrainedDevice(connection, printQueue, trace).ConfigureAwait(false);
		}
	}
}
