/*
 * Wraps raw command bytes so each send can add a checksum, and routes file or stream sends to a
 * printer's checked or unchecked path. PrinterCommand keeps its own copy of the bytes, and
 * GetBytes produces the wire form on demand. DirectFileSender holds no state beyond the printer it
 * forwards to.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Print.DeviceInterface;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Connection
{
	public class PrinterCommand : IPrinterCommand
	{
		public PrinterCommand(byte[] commandBytes, bool checksum)
		{
			// Cloned so later edits to the caller's array don't change this command.
			CommandBytes = (byte[])commandBytes.Clone();
			Checksum = checksum;
		}

		/// <summary>
		/// For subclasses that supply their bytes by overriding CommandBytes.
		/// </summary>
		protected PrinterCommand(bool checksum)
		{
			Checksum = checksum;
		}
		

		public virtual bool WasSent { get; set; } = false;
		protected bool Checksum { get; }
		protected virtual byte[] CommandBytes { get; }
		public byte[] GetBytes()
		{
			var bytes = new ByteSequence(CommandBytes);
			if (Checksum)
			{
				bytes = bytes.WithLastElementChecksum();
			}
			return bytes.ToArray();
		}
	}

	public class DirectFileSender : ISendFilesToPrinter
	{
		public DirectFileSender(IInteractionInterface printer)
		{
			Printer = printer;
		}

		private IInteractionInterface Printer { get; }

		public Task<bool> SendFileAsync(string path, bool skipStatusCheck) =>
			skipStatusCheck ? Printer.ForceSendFileAsync(path) : Printer.SafeSendFileAsync(path);

		public Task<bool> SendStreamAsync(Stream stream, bool skipStatusCheck) =>
			skipStatusCheck ? Printer.ForceSendStreamAsync(stream) : Printer.SafeSendStreamAsync(stream);
	}

	public interface ISendFilesToPrinter
	{
		Task<bool> SendFileAsync(string path, bool skipStatusCheck);
		Task<bool> SendStreamAsync(Stream stream, bool skipStatusCheck);
	}
}
