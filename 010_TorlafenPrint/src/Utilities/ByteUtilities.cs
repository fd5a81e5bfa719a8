using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Text;

namespace Torlafen.Print.Utilities
{
    public static class ByteUtilities
    {
        public static string ByteArrayToString(byte[] ba)
        {
            var hex = new StringBuilder();
            foreach (var item in ba)
            {
                hex.AppendFormat("{0:x2} ", item);
            }

            return hex.ToString().TrimEnd(' ');
        }

        /// <summary>
        /// Converts a buffer of bytes into a managed structure of Type <T>
        /// </summary>
        public static T BytesToManagedObject<T>(byte[] rawData)
        {
            // Allocate memory
            T result = default;

            // Check for any endianness attributes
            rawData = (byte[])rawData.Clone();
            GetEndianAttribute<T>()?.RespectEndianness(typeof(T), rawData);

            // Pin the managed buffer
            GCHandle handle = GCHandle.Alloc(rawData, GCHandleType.Pinned);
            try
            {
                // Copy data into memory
                IntPtr rawDataPtr = handle.AddrOfPinnedObject();
                result = (T)Marshal.PtrToStructure(
                    rawDataPtr,
                    typeof(T));
            }
            finally
            {
                // Free allocated memory
                handle.Free();
            }

            return result;
        }

        /// <summary>
        /// Returns two bytes to represent an integer. Assumes input value is less than max unsigned short.
        /// </summary>
        public static byte[] GetTwoByteSequence(int value)
        {
            if (value < 0) throw new ArgumentOutOfRangeException("Value must be Non-negative.");
            if (value > ushort.MaxValue) throw new ArgumentOutOfRangeException($"Value must be less than {ushort.MaxValue} to fit in 2 bytes.");
            byte[] bytes = new byte[2];
            bytes[0] = Convert.ToByte(value >> 8);
            bytes[1] = Convert.ToByte(value & 0x00ff);
            return bytes;
        }

        public static IEnumerable<byte> ParseByteList(string asciiBytes)
        {
            try
            {
                var bytes = new List<byte>();
                string remaining = asciiBytes.Substring(0, asciiBytes.Length);
                while (remaining.Length >= 2)
                {
                    string byteVal = remaining.Substring(0, 2);
                    byte value = Convert.ToByte(byteVal, 16);
                    bytes.Add(value);

                    if (remaining.Length > 2)
                    {
                        remaining = remaining.Substring(3);
                    }
                    else
                    {
                        remaining = "";
                    }
                }

                return bytes;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Converts a managed structure of Type <T> into a buffer of bytes
        /// </summary>
        public static byte[] ManagedObjectToBytes<T>(T data)
        {
            // Allocate memory
            byte[] bytes = new byte[Marshal.SizeOf(data)];

            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                // Copy data into memory
                IntPtr rawDataPtr = handle.AddrOfPinnedObject();
                Marshal.StructureToPtr(data,
                                       rawDataPtr,
                                       false);
            }
            finally
            {
                // Free allocated memory
                handle.Free();
            }

            // Check for any endianness attributes
            GetEndianAttribute<T>()?.RespectEndianness(typeof(T), bytes);

            return bytes;
        }

        private static EndianAttribute GetEndianAttribute<T>()
        {
            return typeof(T).GetCustomAttributes(typeof(EndianAttribute), false).FirstOrDefault() as EndianAttribute;
        }
    }
}
