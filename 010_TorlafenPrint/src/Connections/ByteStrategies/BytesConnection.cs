using System.Threading.Tasks;
using Torlafen.Print.Connection;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Connections.ByteStrategies
{
	internal class BytesConnection : ISendCommands
	{
		internal BytesConnection(TorlafenPrinter printer)
		{
			Printer = printer;
		}

		private TorlafenPrinter Printer { get; set; }

		public bool ForceSendCommand(IPrinterCommand command)
		{
			var task = Printer.ForceSendCommandAsync(command);
			task.Wait();
			return task.Result;
		}

		public bool SendCommand(IPrinterCommand command)
		{
			var task = SendCommandAsync(command);
			task.Wait();
			return task.Result;
		}

		public Task<bool> SendCommandAsync(IPrinterCommand command) => Printer.SendCommandAsync(command);
	}
}
