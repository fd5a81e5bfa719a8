using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.Utilities
{
    /// <summary>
    /// Helpers shared by the status contracts and byte commands.
    /// </summary>
    public static class StatusUtility
    {
        /// <summary>
        /// Reads the one-character system status of a status struct.
        /// </summary>
        public static SystemStatus ParseSystemStatus(this char status) => status switch
        {
            'I' => SystemStatus.Idle,
            'B' => SystemStatus.Busy,
            'P' => SystemStatus.Printing,
            'C' => SystemStatus.CoverOpen,
            'W' => SystemStatus.Paused,
            'X' => SystemStatus.PowerUpCycle,
            'K' => SystemStatus.Cutting,
            'p' => SystemStatus.PreparingPrint,
            _ => SystemStatus.Unknown
        };

        /// <summary>
        /// Follows a flash store command with the data block: SOH, then 01 05 43 page data and
        /// its checksum, then EOT.
        /// </summary>
        public static ByteSequence AppendFlashPageData(this ByteSequence command, ByteSequence data, byte page)
        {
            var message = new ByteSequence(0x01, 0x05, 0x43, page)
                .AppendSequence(data)
                .ConcatChecksum();

            return command
                .Append((byte)Ascii.StartOfHeading)
                .AppendSequence(message)
                .Append((byte)Ascii.EndOfTransmission);
        }

        /// <summary>
        /// Joins error flag bytes into one value, the first byte lowest.
        /// </summary>
        public static int CoallesceFlags(this byte[] flags)
        {
            var value = 0;
            for (var i = 0; i < flags.Length; i++)
            {
                value |= flags[i] << (8 * i);
            }
            return value;
        }

        /// <summary>
        /// Writes each field of a status struct as "Name: value", one per line.
        /// </summary>
        public static void WriteStatusData<T>(TextWriter writer, T status)
        {
            foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var value = field.GetValue(status);
                var text = value is Array array
                    ? string.Join(" ", array.Cast<object>())
                    : value?.ToString();
                writer.WriteLine($"{field.Name}: {text}");
            }
        }
    }
}
