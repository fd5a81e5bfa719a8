using System;
using System.Linq;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.Connection
{
    /// <summary>
    /// Represents a response to read or write the flash page.
    /// </summary>
    /// <remarks>Important note: byte following <c>1D 05 6E</c> or <c>1D 05 C6</c> contains the flash page number.</remarks>
    public class FlashPageResponse : IResponse
    {
        public FlashPageResponse(int responseId)
        {
            this.ResponseId = responseId;
        }

        private int ResponseId { get; }

        /// <inheritdoc/>
        public int ResponseLength => 270;

        /// <summary>
        /// gets the parsed data block of the flash page response.
        /// </summary>
        public SerialFlashPageBlock DataBlock { get; private set; }

        /// <inheritdoc/>
        public void StoreData(byte[] bytes)
        {
            if (bytes == null) throw new ArgumentNullException(nameof(bytes));
            if (bytes.Length != ResponseLength) throw new ArgumentException("bytes must be 270 bytes exactly.");
            //Skip 12 bytes to get to flash data, and take 256 bytes
            DataBlock = SerialFlashPageBlock.ParseData(bytes.Skip(12).Take(256).ToArray(), ResponseId);
        }
    }
}
