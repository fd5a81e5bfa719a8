/*
 * Turns a byte array, any object or a collection into a "description: value" message. The
 * constructor is private, so instances come only from the three factory methods. Each factory
 * writes "null" for a null input, and the byte and collection factories write "Empty" for a
 * zero-length input.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Common.Logging
{
    public class DataMessage : IMessage
    {
        public string ObjectString { get; private set; } = "";
        public string Description { get; set; } = "";

        private DataMessage()
        { }

        public string GetMessage()
        {
            return Description + ": " + ObjectString;
        }

        public static DataMessage FromBytes(byte[] bytes, string description)
        {
            string s;
            if (bytes == null)
            {
                s = "null";
            }
            else if (bytes.Count() == 0)
            {
                s = "Empty";
            }
            else
            {
                // Each byte becomes two lowercase hex digits separated by spaces, so {0x0A, 0xFF}
                // gives "0a ff".
                s = bytes.Select(b => b.ToString("x2"))
                    .Aggregate((agg, curr) => agg + " " + curr);
            }

            return new DataMessage() { ObjectString = s, Description = description };
        }

        public static DataMessage FromObject(Object data, string description)
        {
            return new DataMessage() { ObjectString = (data?.ToString() ?? "null"), Description = description };
        }

        public static DataMessage FromCollection<T>(IEnumerable<T> collection, string description)
        {
            string s;
            if (collection == null)
            {
                s = "null";
            }
            else if (!collection.Any())
            {
                s = "Empty";
            }
            else
            {
                // Items go one per line. An item that is null would throw here when ToString is
                // called on it.
                s = collection.Select(o => o.ToString()).Aggregate((prev, curr) => prev + Environment.NewLine + curr);
            }

            return new DataMessage() { ObjectString = s, Description = description };
        }
    }
}
