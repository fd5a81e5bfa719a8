/*
 * Holds a field's type, size and offset as read-only values; records with equal values compare
 * equal.
 */
using System;

namespace Torlafen.Print.Utilities
{
    public record FieldOffsetRecord : IEquatable<FieldOffsetRecord>
    {
        public Type FieldType { get; }
        public int Size { get; }
        public int Offset { get; }

        /// <summary>
        /// Stores the arguments without checks, so null or negative values are kept.
        /// </summary>
        public FieldOffsetRecord(Type fieldType, int size, int offset)
        {
            FieldType = fieldType;
            Size = size;
            Offset = offset;
        }
    }
}
