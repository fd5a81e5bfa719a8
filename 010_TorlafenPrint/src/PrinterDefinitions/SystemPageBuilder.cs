/*
 * Turns a system-page setting value into four arguments: offset, byte count, first byte and second
 * byte. The supplied MakeSystemPage delegate then makes a command from them.
 */
namespace Torlafen.Print.PrinterDefinitions
{
	public class SystemPageBuilder<TCommand>
	{
		public SystemPageBuilder(MakeSystemPage<TCommand> makeSystemPage) => SystemPageMaker = makeSystemPage;

		private MakeSystemPage<TCommand> SystemPageMaker { get; }

		/// <summary>
		/// The cast keeps the two's complement bits, so -1 is sent as 0xFF with a count of 1 and a
		/// zero second byte.
		/// </summary>
		public TCommand Build(byte offset, sbyte signedByte)
			=> SystemPageMaker(offset, 1, (byte)signedByte, 0);

		public TCommand Build(byte offset, byte byte1, byte byte2)
			=> SystemPageMaker(offset, 2, byte1, byte2);
		
		/// <summary>
		/// Two-byte values go high byte first, so 0x1234 becomes 0x12 then 0x34.
		/// </summary>
		public TCommand Build(byte offset, short twoBytes)
			=> SystemPageMaker(offset, 2, (byte)(twoBytes >> 8), (byte)twoBytes);

		public TCommand Build(byte offset, ushort twoBytes)
			=> SystemPageMaker(offset, 2, (byte)(twoBytes >> 8), (byte)twoBytes);

		public TCommand Build(byte offset, byte singleByte)
			=> SystemPageMaker(offset, 1, singleByte, 0);

		/// <summary>
		/// Builds with the overload for the value's type (byte, sbyte, short or ushort).
		/// </summary>
		public TCommand Build<T>(byte sp, T value) => value switch
		{
			byte singleByte => Build(sp, singleByte),
			sbyte signedByte => Build(sp, signedByte),
			short twoBytes => Build(sp, twoBytes),
			ushort twoBytes => Build(sp, twoBytes),
			_ => throw new System.ArgumentException($"No system page format for {typeof(T).Name}", nameof(value))
		};
	}
}
