/*
 * Turns the asynchronous sends of an IInteractionInterface into the synchronous ISendCommands
 * calls by blocking on each task. Forced sends use ForceSendByteCommandAsync and normal sends use
 * SafeSendByteCommandAsync.
 */
using System.Threading.Tasks;
using Torlafen.Print.Connection;
using Torlafen.Print.DeviceInterface;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Connections.ByteStrategies
{
	internal class BytesConnection : ISendCommands
	{
		internal BytesConnection(IInteractionInterface<IPrinterCommand> printer)
		{
			Printer = printer;
		}

		private IInteractionInterface<IPrinterCommand> Printer { get; set; }

		public bool ForceSendCommand(IPrinterCommand command)
		{
			var task = Printer.ForceSendByteCommandAsync(command);
			// Wait blocks the calling thread until the send finishes. A failed task surfaces its
			// exception wrapped in an AggregateException.
			task.Wait();
			return task.Result;
		}

		public bool SendCommand(IPrinterCommand command)
		{
			var task = SendCommandAsync(command);
			task.Wait();
			return task.Result;
		}

		public Task<bool> SendCommandAsync(IPrinterCommand command) => Printer.SafeSendByteCommandAsync(command);
	}
}
