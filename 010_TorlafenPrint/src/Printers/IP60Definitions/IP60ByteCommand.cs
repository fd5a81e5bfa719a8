namespace Torlafen.Print.Printers.IP60Definitions
{
    using Connection;

    /// <summary>
    /// This class enables reading/writing HC11 and STM32 system pages.
    /// </summary>
    public class IP60ByteCommand : IPrinterCommand
    {
        private static ByteSequence ToHC11 { get; } = new ByteSequence(27, 04);

        private IP60ByteCommand(ByteSequence bytes)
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
        public static IP60ByteCommand C00_SystemPage(byte offset, byte numberBytes,
                                                      byte byte1, byte byte2)
        {
            return new IP60ByteCommand(ToHC11.Append(0, offset, numberBytes, byte1, byte2).AppendChecksum());
        }

        public static SystemPageBuilder<IP60ByteCommand> SystemPageBuilder()
        {
            return new SystemPageBuilder<IP60ByteCommand>(C00_SystemPage);
        }
    }
}
