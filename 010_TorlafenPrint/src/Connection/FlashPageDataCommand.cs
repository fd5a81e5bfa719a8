using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.Connection
{
    /// <summary>
    /// Commands the printer to start flashing new data to the provided flash page.
    /// </summary>
    /// <remarks>    
    /// Conceptually: <see cref="FlashPageDataCommand"/>+[<c>0x43</c>, and then 1-6 bytes of data from [<see cref="SerialFlashPageBlock"/>].
    /// The first [<c>0x43</c>], then data section contains the folloing data.
    ///     [1] Flash Page Number
    ///     [1] Total Pages
    ///     [1] Current Page #
    ///     [1] Flash version
    ///     [1] Info Page Version
    ///     [1] Expansion Slot
    ///     [Section Continues for 6 Data Section Bytes Total].
    /// </remarks>
    public class FlashPageDataCommand : IPrinterCommand
    {
        /// <summary>
        /// <see cref="FlashPageDataCommand"/>+[<c>0x43</c>, and then 1-6 bytes of data from[<see cref="SerialFlashPageBlock"/>]. 
        /// </summary>
        public FlashPageDataCommand(IPrinterCommand sendCommand, SerialFlashPageBlock dataBlock)
        {
            BaseSendCommand = sendCommand;
            DataBlock = dataBlock;

            var messageSequence = new ByteSequence()
                .Append(new byte[] { 0x01, 0x05 })
                .Append(0x43)
                .Append(PageNumber)
                .AppendSequence(DataBlock.ToBytes())
                .ConcatChecksum();

            Bytes = new ByteSequence()
                .Append(sendCommand.GetBytes())
                .Append((byte)Ascii.StartOfHeading)
                .AppendSequence(messageSequence)
                .Append((byte)Ascii.EndOfTransmission);
        }

        /// <summary> <see cref="FlashPageDataCommand"/>+[<c>0x43</c>, and then 1-6 bytes of data from [<see cref="SerialFlashPageBlock"/>]. </summary>
        public ByteSequence Bytes { get; }

        /// <summary>
        /// The flash page data block.
        /// </summary>
        public SerialFlashPageBlock DataBlock { get; }

        /// <summary>[1] Clear Page Command [5] Flash Command.</summary>
        public byte[] DataHeader => new byte[] { 0x01, 0x05, 0x43, PageNumber };

        /// <summary>
        /// Page that this is command is flashing.
        /// </summary>
        /// <remarks>
        /// Expansion Slot specifies the "Page." Use <see cref="Printer.PrinterValues.SendExpansionSlot(byte?)"/> to set the expansion slot.
        /// </remarks>
        public byte PageNumber => 0x02;

        private IPrinterCommand BaseSendCommand { get; }

        /// <summary> see <see cref="FlashPageDataCommand.Bytes"/>.</summary>
        public byte[] GetBytes() => Bytes.GetBytes();
    }
}
