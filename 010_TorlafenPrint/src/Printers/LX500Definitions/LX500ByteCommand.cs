namespace Torlafen.Print.Printers.LX500Definitions
{
    using Connection;

    /// <summary>
    /// This class enables reading/writing HC11 and STM32 system pages.
    /// </summary>
    public class LX500ByteCommand : IPrinterCommand
    {
        private static ByteSequence ToHC11 { get; } = new ByteSequence(27, 4);

        private LX500ByteCommand(ByteSequence bytes)
        {
            Bytes = bytes;
        }

        public ByteSequence Bytes { get; }

        public bool WasSent { get; set; }

        public byte[] GetBytes()
        {
            return Bytes.GetBytes();
        }

        // The following are factory methods for HC11 System Page commands
        public static LX500ByteCommand C00_SystemPage(byte offset, byte numberBytes,
                                                      byte byte1, byte byte2)
        {
            return new LX500ByteCommand(ToHC11.Append(0, offset, numberBytes, byte1, byte2).AppendChecksum());
        }

        public static SystemPageBuilder<LX500ByteCommand> SystemPageBuilder()
        {
            return new SystemPageBuilder<LX500ByteCommand>(C00_SystemPage);
        }
    }
}
