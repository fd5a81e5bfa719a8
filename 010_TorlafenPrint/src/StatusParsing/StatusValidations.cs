/*
 * Checks a complete status buffer against one of two frame layouts and logs the header values at
 * Info level when it does not match.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;

namespace Torlafen.Print.StatusParsing
{
    public static class StatusValidations
    {
        /// <summary>
        /// Standard layout: StartOfHeading first, a length byte equal to the buffer length minus
        /// two, and EndOfTransmission last; no checksum is checked here. Indexes 0 and 1 are read
        /// without a length check, so the buffer needs at least two bytes.
        /// </summary>
        public static bool DefaultValidation(byte[] bytes, ITrace trace)
        {
            var startChar = bytes[0];
            var dataLength = bytes[1];

            var dataLengthExpected = bytes.Length - 2;
            var endChar = bytes[bytes.Length - 1];

            if (startChar != (byte)Ascii.StartOfHeading || dataLength != dataLengthExpected || endChar != (byte)Ascii.EndOfTransmission)
            {
                trace.Info($"Status received was invalid. [StartChar: {startChar}] [MessageSize: {dataLength}] [EndChar: {endChar}]");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Legacy layout: 0x1B, 0x04, then a size byte equal to the buffer length minus three; e.g.
        /// an 8-byte buffer needs size 5. No end byte is checked.
        /// </summary>
        public static bool LegacyValidation(byte[] bytes, ITrace trace)
        {
            var startChar = bytes[0];
            var commandChar = bytes[1];

            var dataLengthExpected = bytes.Length - 3;
            var messageSize = bytes[2];

            if (startChar != 0x1B || commandChar != 0x04 || messageSize != dataLengthExpected)
            {
                trace.Info($"Status received was invalid. [StartChar: {startChar}] [CommandChar: {commandChar}] [MessageSize: {messageSize}]");
                return false;
            }

            return true;
        }
    }
}
