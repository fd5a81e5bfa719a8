/*
 * Builds a ManagedStatusConnection for a device whose whole status is a single struct TStatus.
 * Packets go through packetParser to one router that parses bytes into TStatus and stores them in
 * stateCache. That same cache backs the connection, the device-state safety monitor and the
 * StructStatusWriter, while printQueueCache is handed only to the print-queue safety monitor.
 */
using System.Collections.Generic;
using Torlafen.Common.Logging;
using Torlafen.Print.Cache;
using Torlafen.Print.Connection;
using Torlafen.Print.CustomPrintQueue;
using Torlafen.Print.DeviceInterface;
using Torlafen.Print.DeviceInterface.CommandSafety;
using Torlafen.Print.DeviceInterface.DataInput;
using Torlafen.Print.DeviceInterface.DataViews;
using Torlafen.Print.DeviceInterface.StatusCache;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;
using Torlafen.Print.StatusParsing;
using static Torlafen.Print.StatusParsing.StandardStatusPacket;

namespace Torlafen.Print.Registration.DeviceFactory
{
	public class ManagedInterfaceFactory
	{
		public ManagedStatusConnection<TStatus, TCommand> ManageStruct<TStatus, TCommand>(
			IConnectToDevice connection,
			ICache<TStatus> stateCache,
			IManagedContract<TStatus> contract,
			ITrace trace,
			ICache<PrintQueueState> printQueueCache,
			IPacketParser<StatusPacket>? packetParser = null)
			where TStatus : struct
			where TCommand : IPrinterCommand
		{
			// No record type is set on this parser, unlike the Freddie parsers.
			var statusParser =
					new ByteStructParser<TStatus>(trace);

			var routerCollection = new StatusRouterCollection();
			routerCollection.Routers.Add(new ParsableBytesRouter<TStatus>(stateCache, statusParser));

			// A null packetParser falls back to StandardStatusPacket.Parser, which the using
			// static directive makes visible as Parser.
			packetParser ??= new Parser();

			var statusProcessor = new RoutedStatusProcessor(
				packetParser,
				routerCollection,
				trace);

			var deviceInterface =
				new ManagedStatusConnection<TStatus, TCommand>(
					connection,
					new SimpleConnectionMonitor(connection, trace),
					contract,
					trace,
					stateCache,
					new List<ICommandSafetyMonitor>()
					{
						new DeviceStateSafetyMonitor<TStatus>(contract, stateCache),
						new PrintQueueSafetyMonitor(printQueueCache),
					},
					statusProcessor,
					new StructStatusWriter<TStatus>(stateCache));

			return deviceInterface;
		}

	}
}
