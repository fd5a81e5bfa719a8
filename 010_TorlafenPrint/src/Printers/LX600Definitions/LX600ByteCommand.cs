using Torlafen.Print.Connection;

namespace Torlafen.Print.Printers.LX600Definitions
{
	/// <summary>
	/// This type defines some static methods and fields for supporting the construction of PrinterCommands
	/// that are used to convert type semantics into the byte-level sequences for sending over sockets and the like.
	/// </summary>
	public class LX600ByteCommand : IPrinterCommand
	{
		/// <summary>
		/// Initializes an instance of <see cref="LX600ByteCommand"/>
		/// </summary>
		/// <param name="bytes">The bytes that comprise the command over the wire</param>
		private LX600ByteCommand(ByteSequence bytes)
		{
			Bytes = bytes;
		}

		/// <summary>
		/// The payload makeup for a system page command
		/// </summary>
		public ByteSequence Bytes { get; }

		/// <summary>
		/// Whether the command has been transmitted to the printer
		/// </summary>
		public bool WasSent { get; set; }

		/// <summary>
		/// Gets the system page command made up of this byte sequence
		/// </summary>
		/// <returns></returns>
		public byte[] GetBytes()
		{
			return Bytes.GetBytes();
		}

		/// <summary>
		/// This method implements the callback to construct a system page command
		/// </summary>
		/// <param name="offset">The value to be set by offset address</param>
		/// <param name="numberBytes">The number of bytes to be used for the value indicated by offset</param>
		/// <param name="byte1">The Most Significant Byte of the value to be set</param>
		/// <param name="byte2">Least Significant Byte of the value to be set</param>
		/// <returns></returns>
		public static LX600ByteCommand C00_SystemPage(byte offset, byte numberBytes, byte byte1, byte byte2)
		{
			return new LX600ByteCommand(ToHC11.Append(new byte[] { 0x00, offset, numberBytes, byte1, byte2 }).AppendChecksum());
		}

		/// <summary>
		/// This method implements the callback to begin construction of system page commands
		/// </summary>
		/// <returns></returns>
		public static SystemPageBuilder<LX600ByteCommand> SystemPageBuilder()
		{
			return new SystemPageBuilder<LX600ByteCommand>(C00_SystemPage);
		}

		/// <summary>
		/// This is the ByteSequence of 0x1B, 0x04 which always precedes System Page commands.
		/// </summary>
		static ByteSequence ToHC11 { get; } = new ByteSequence(0x1B, 0x04);
	}
}
