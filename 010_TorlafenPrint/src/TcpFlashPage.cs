/*
 * Holds a flash page's byte sequence with the response id it arrived under. ToFlashBlock passes
 * the bytes and that id to FlashPageBlock.Parse.
 */
using System;
using Torlafen.Common.Functional;
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print
{
    public class TcpFlashPage
    {
        public TcpFlashPage(ByteSequence bytes, int responseId)
        {
            Bytes = bytes ?? throw new ArgumentNullException(nameof(bytes));
            ResponseId = responseId;
        }

        public ByteSequence Bytes { get; }
        public int ResponseId { get; }

        public Maybe<FlashPageBlock> ToFlashBlock()
        {
            return FlashPageBlock.Parse(Bytes.GetBytes(), ResponseId);
        }
    }
}
