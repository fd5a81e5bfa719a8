/*
 * Marks a struct or class whose fields of chosen types are stored in a given byte order, and swaps
 * those fields in place inside a raw byte buffer. GetEndianOffsets walks the public fields by
 * reflection. It records the marshalled offset and size of each field whose type is listed, and
 * recurses into nested field types that carry their own attribute. RespectEndianness then reverses
 * each recorded byte range whenever the source order differs from the machine's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

 namespace Torlafen.Print.Utilities
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class EndianAttribute : Attribute
    {
        public Endianness SourceEndianness { get; private set; }

        public Type[] TypesToConvert { get; private set; }

        public string[] IgnoreFields { get; private set; }

        public EndianAttribute(Endianness sourceEndianness, params Type[] typesToConvert)
            : this(sourceEndianness, null, typesToConvert)
        { }

        public EndianAttribute(Endianness sourceEndianness, string[] ignoreFields, params Type[] typesToConvert)
        {
            SourceEndianness = sourceEndianness;
            TypesToConvert = typesToConvert;
            // A null ignore list becomes an empty array, so Contains can be called without a null
            // check.
            IgnoreFields = ignoreFields ?? Enumerable.Empty<string>().ToArray();
        }

        private List<FieldOffsetRecord> GetEndianOffsets(Type type, int relativeOffset = 0)
        {
            var offsets = new List<FieldOffsetRecord>();

            FieldInfo[] fields = type.GetFields();
            foreach (FieldInfo field in fields)
            {
                // Ignore certain fields
                if (IgnoreFields.Contains(field.Name))
                {
                    continue;
                }

                // Get offset of this field
                int offset = relativeOffset + Marshal.OffsetOf(type, field.Name).ToInt32();

                // If we found a field of our target type, add to list
                if (TypesToConvert.Contains(field.FieldType))
                {
                    // The marshalled size sets how many bytes get reversed. Example: a 4-byte int
                    // at offset 12 swaps bytes 12 to 15.
                    int size = Marshal.SizeOf(field.FieldType);
                    offsets.Add(new FieldOffsetRecord(field.FieldType, size, offset));
                }
                else // Check for any endianness markers within the children types
                {
                    EndianAttribute endianAttribute = field.FieldType.GetCustomAttribute<EndianAttribute>(false);
                    if (endianAttribute != null)
                    {
                        // Nested types use their own attribute's type list and ignore list, not
                        // this attribute's.
                        offsets.AddRange(endianAttribute.GetEndianOffsets(field.FieldType, offset));
                    }
                }
            }

            return offsets;
        }

        public void RespectEndianness(Type type, byte[] data)
        {
            List<FieldOffsetRecord> offsets = GetEndianOffsets(type);
            foreach (FieldOffsetRecord offset in offsets)
            {
                // Bytes are reversed only when the source order and the machine order differ;
                // otherwise the data is left untouched.
                if (((SourceEndianness == Endianness.BigEndian) && BitConverter.IsLittleEndian) ||
                    (SourceEndianness == Endianness.LittleEndian && !BitConverter.IsLittleEndian))
                {
                    Array.Reverse(data, offset.Offset, offset.Size);
                }
            }
        }
    }
}
