/*
 * Assembles a FreddieDevice around one FreddieCacheCombiner instance. HeaderStatusPacket.Parser
 * splits incoming packets and hands them to five routers, each pairing a record parser with one
 * cache of the combiner. The managed connection, its safety monitor and the device all read that
 * same combiner, so what the routers store is what the device sees. Construction finishes by
 * awaiting one UpdateStatusAsync call before the device is returned.
 */
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.DeviceInterface;
using Torlafen.Print.DeviceInterface.CommandSafety;
using Torlafen.Print.DeviceInterface.DataInput;
using Torlafen.Print.DeviceInterface.DataViews;
using Torlafen.Print.DeviceInterface.StatusCache;
using Torlafen.Print.PrinterDefinitions.Freddie;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.Freddie;
using Torlafen.Print.StatusParsing;
using static Torlafen.Print.StatusParsing.HeaderStatusPacket;

namespace Torlafen.Print.Registration.DeviceFactory
{
	public class FreddieDeviceFactory : IDeviceFactory<FreddieDevice>
	{
		/// <summary>
		/// Public and static, so the routing can be built without a factory instance. Each parser
		/// is tagged with a record-type character, and the characters 'Z' and 'z' given to the two
		/// dump parsers differ only by case.
		/// </summary>
		public static RoutedStatusProcessor GetStatusProcessor(
			FreddieCacheCombiner statusCache,
			ITrace trace)
		{
			var routers = new StatusRouterCollection();

			var statusAParser = new ByteStructParser<FreddieStatusA>(trace) { CoerceRecordType = 'A' };
			var statusAHandler = new ParsableBytesRouter<FreddieStatusA>(statusCache.StatusACache, statusAParser);
			routers.Routers.Add(statusAHandler);

			var statusBParser = new ByteStructParser<FreddieStatusB>(trace) { CoerceRecordType = 'B' };
			var statusBHandler = new ParsableBytesRouter<FreddieStatusB>(statusCache.StatusBCache, statusBParser);
			routers.Routers.Add(statusBHandler);

			// Unlike the A and B parsers, this one receives a factory that creates a new
			// FreddieSoftwareSettings instance.
			var statusSParser = new ByteStructParser<FreddieSoftwareSettings>(trace,
				() => new FreddieSoftwareSettings()) { CoerceRecordType = 'S' };
			var statusSHandler = new ParsableBytesRouter<FreddieSoftwareSettings>(statusCache.SoftwareSettingsCache,
				statusSParser);
			routers.Routers.Add(statusSHandler);

			var scanDumpParser = new ScanDump.Parser(trace, UnitsNet.Length.Zero) { ExpectedRecordType = 'Z' };
			var scanDumpHandler = new ParsableBytesRouter<ScanDump>(statusCache.ScanDumpCache, scanDumpParser);
			routers.Routers.Add(scanDumpHandler);

			var scanCalParser = new ScanCalibrationDump.Parser(trace) { ExpectedRecordType = 'z' };
			var scanCalHandler = new ParsableBytesRouter<ScanCalibrationDump>(statusCache.ScanCalibrationDumpCache,
				scanCalParser);
			routers.Routers.Add(scanCalHandler);

			var packetParser = new HeaderStatusPacket.Parser();

			var statusProcessor = new RoutedStatusProcessor(
				packetParser,
				routers,
				trace);

			return statusProcessor;
		}

		public async Task<FreddieDevice> ConstructConstrainedDevice(
			IConnectToDevice connection,
			PrintQueueInstance printQueue,
			System.Diagnostics.TraceSource traceSource)
		{
			var contract = new FreddieStatusContract();

			var trace = new NameScopeTracer("Freddie: " + connection.GetInterfaceName());
			trace.AssociateSource(traceSource);

			// The status processor, the connection and the device share this one instance;
			// creating a second one would leave the device reading caches that the routers never
			// write.
			var statusCache = new FreddieCacheCombiner();

			var deviceInterface = GetManagedInterface(connection, statusCache, contract, trace);

			var device = new FreddieDevice(
				contract,
				statusCache,
				deviceInterface,
				trace);

			// Any exception from this first update propagates to the caller, and no device is
			// returned.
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

		private static ManagedStatusConnection<FreddieCombinedStatus, FreddieByteCommand> GetManagedInterface(
			IConnectToDevice connection,
			FreddieCacheCombiner statusCache,
			FreddieStatusContract contract,
			ITrace trace)
		{
			// The data-view writer is bound to StatusBCache only.
			var dataViewFactory = new StructStatusWriter<FreddieStatusB>(statusCache.StatusBCache);

			var statusProcessor = GetStatusProcessor(statusCache, trace);

			// Only a device-state safety monitor is installed here, unlike
			// ManagedInterfaceFactory, which also adds a PrintQueueSafetyMonitor.
			var deviceInterface =
				new ManagedStatusConnection<FreddieCombinedStatus, FreddieByteCommand>(
					connection,
					new SimpleConnectionMonitor(connection, trace),
					contract,
					trace,
					statusCache.CombinedCache,
					new System.Collections.Generic.List<ICommandSafetyMonitor>()
					{
						new DeviceStateSafetyMonitor<FreddieCombinedStatus>(contract, statusCache.CombinedCache),
					},
					statusProcessor,
					dataViewFactory);

			return deviceInterface;
		}
	}
}
