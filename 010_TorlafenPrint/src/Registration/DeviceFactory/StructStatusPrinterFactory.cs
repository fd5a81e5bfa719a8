/*
 * Builds a printer whose status is one struct. Each call makes a new contract, a state cache, and
 * a print-queue cache seeded with PrintQueueState.Empty(), then wires them through
 * ManagedInterfaceFactory. It binds a PrintQueueMonitor to the given queue, creates the printer
 * from Constructor or by reflection, and awaits one status update before returning it.
 */
using System;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Cache;
using Torlafen.Print.Connection;
using Torlafen.Print.CustomPrintQueue;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;
using Torlafen.Print.StatusParsing;

namespace Torlafen.Print.Registration.DeviceFactory
{
	public class StructStatusPrinterFactory<TPrinter, TStatus, TCommand, TContract> :
		IDeviceFactory<TPrinter>
		where TPrinter : ITorlafenPrinter
		where TStatus : struct
		where TCommand : IPrinterCommand
		where TContract : IManagedContract<TStatus>, new()
	{
		public Func<TContract, IManagedInterface<TStatus, TCommand>, PrintQueueMonitor, ITrace, TPrinter> Constructor { get; set; } = null;

		public ManagedInterfaceFactory BaseFactory { get; } = new ManagedInterfaceFactory();

		public IPacketParser<StatusPacket> PacketParser { get; set; } = null;

		public async Task<TPrinter> ConstructConstrainedDevice(
			IConnectToDevice connection,
			PrintQueueInstance printQueue,
			System.Diagnostics.TraceSource traceSource)
		{
			var contract = new TContract();

			var cache = new StateCache<TStatus>(true);

			var printQueueCache = new StateCache<PrintQueueState>(PrintQueueState.Empty(), true);

			var trace = new NameScopeTracer(connection.ToString());

			// A null PacketParser is replaced with StandardStatusPacket.Parser, the same default
			// that ManageStruct applies.
			var deviceInterface =
				BaseFactory.ManageStruct<TStatus, TCommand>(connection, cache, contract, trace, printQueueCache, PacketParser ?? new StandardStatusPacket.Parser());

			trace.AssociateSource(traceSource);

			// This monitor and the interface's PrintQueueSafetyMonitor receive the same
			// printQueueCache instance.
			var printQueueMonitor = new PrintQueueMonitor(printQueueCache, trace);
			printQueueMonitor.UpdateInstance(printQueue);

			// With Constructor null, reflection needs a public TPrinter constructor whose
			// parameter types match the delegate's four parameter types exactly.
			var device = ReflectionConstruct.CoerceDelegate(Constructor, contract, deviceInterface, printQueueMonitor, trace);

			await device.UpdateStatusAsync().ConfigureAwait(false);

			return device;
		}

		public async Task<IDevice> ConstructDevice(
			IConnectToDevice connection,
			PrintQueueInstance printQueue,
			System.Diagnostics.TraceSource trace)
		{
			return await ConstructConstrainedDevice(connection, printQueue, trace).ConfigureAwait(false);
		}
	}
}
