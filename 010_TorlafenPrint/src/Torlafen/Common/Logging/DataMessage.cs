/*
 * Formats data for logging as "Description: text". The constructor is private, so instances come
 * only from the three factories. Each factory turns its input into ObjectString with the same
 * conventions: null becomes the word null, and an empty input becomes Empty.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace Torlafen.Common.Logging
{
    internal class DataMessage : IMessage
    {
        public string ObjectString { get; private set; } = "";

        public string Description { get; set; } = "";

        /// <summary>
        /// Private, so each instance comes from a factory that sets both ObjectString and
        /// Description.
        /// </summary>
        private DataMessage() { }

        public string GetMessage()
        {
            return $"{Description}: {ObjectString}";
        }

        public static DataMessage FromBytes(byte[] bytes, string description)
        {
            string byteString;
            if (bytes == null)
            {
                byteString = "null";
            }
            else if (bytes.Count() == 0)
            {
                byteString = "Empty";
            }
            else
            {
                // Each byte becomes two lowercase hex digits, joined by spaces; for example {10,
                // 255} gives 0a ff.
                byteString = bytes.Select(b => b.ToString("x2")).Aggregate((agg, curr) => $"{agg} {curr}");
            }

            DataMessage message = new DataMessage()
            {
                ObjectString = byteString,
                Description = description
            };

            return message;
        }

        public static DataMessage FromObject(object data, string description)
        {
            DataMessage message = new DataMessage();
            // A null data value renders as the text null, the same as the other factories do.
            message.ObjectString = data?.ToString() ?? "null";
            message.Description = description;

            return message;
        }

        public static DataMessage FromCollection<T>(IEnumerable<T> collection, string description)
        {
            string collectionString;
            if (collection == null)
            {
                collectionString = "null";
            }
            else if (collection.Any() == false)
            {
                collectionString = "Empty";
            }
            else
            {
                // Aggregate without a seed throws on an empty sequence, which is why the Any check
                // comes first. The items are joined one per line.
                collectionString = collection.Select(o => o.ToString()).Aggregate((prev, curr) => $"{prev}{Environment.NewLine}{curr}");
            }

            return new DataMessage()
            {
                ObjectString = collectionString,
                Description = description
            };
        }
    }
}
