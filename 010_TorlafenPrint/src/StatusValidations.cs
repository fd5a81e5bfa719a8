using Torlafen.Common.Logging;
using Torlafen.Print.Connection;

namespace Torlafen.Print
{
    public static class StatusValidations
    {
        /// <summary>
        /// Checks for inconsistancies in the beginning <see cref="StartChar"/> and
        /// the last byte in the buffer <see cref="EndChar"/> and if that 
        /// the length of the buffer is consistant with the length of the status. 
        /// </summary>
        /// <param name="bytes">The buffer stream to process.</param>
        /// <param name="trace">The tracer to log events.</param>
        /// <returns>If the stream is corrupt or not.</returns>
        public static bool DefaultValidation(byte[] bytes, ITrace trace)
        {
            byte StartChar = bytes[0];
            byte MessageSize = bytes[1];
            byte EndChar = bytes[bytes.Length - 1];
            if (StartChar != (byte)Ascii.StartOfHeading || 
                MessageSize != bytes.Length - 2 || 
                EndChar != (byte)Ascii.EndOfTransmission)
            {
                trace.Info($"Status received was invalid. [StartChar: {StartChar}] [MessageSize: {MessageSize}] [EndChar: {EndChar}]");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deprecated. The precursor to the newer Validated method.
        /// </summary>
        /// <param name="bytes">The buffer stream to process</param>
        /// <param name="trace">The tracer to log events.</param>
        /// <returns>If the stream is corrupt or not.</returns>
        public static bool LegacyValidation(byte[] bytes, ITrace trace)
        {
            byte StartChar = bytes[0];
            byte CommandChar = bytes[1];
            byte MessageSize = bytes[2];
            if (StartChar != 0x1B ||
                CommandChar != 0x04 ||
                MessageSize != bytes.Length - 3)
            {
                trace.Info($"Status received was invalid. [StartChar: {StartChar}] [CommandChar: {CommandChar}] [MessageSize: {MessageSize}]");
                return false;
            }

            return true;
        }
    }
}
