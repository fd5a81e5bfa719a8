/*
 * Declares, inside this assembly, the attribute types the C# compiler looks up by name to record
 * nullable annotations in metadata.
 */
#nullable enable

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event |
        AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter,
        AllowMultiple = false, Inherited = false)]
    internal sealed class NullableAttribute : Attribute
    {
        /// <summary>
        /// Holds one byte per type position: 0 oblivious, 1 not annotated, 2 annotated.
        /// </summary>
        public readonly byte[] NullableFlags;

        /// <summary>
        /// The single-byte form applies one state to every position.
        /// </summary>
        public NullableAttribute(byte flag) => NullableFlags = new byte[] { flag };
        public NullableAttribute(byte[] flags) => NullableFlags = flags;
    }

    /// <summary>
    /// Specifies the default nullable state for a program element.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Delegate | AttributeTargets.Interface |
        AttributeTargets.Struct,
        AllowMultiple = false, Inherited = false)]
    internal sealed class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// Gives the default state, in the same byte encoding, for members inside the element.
        /// </summary>
        public readonly byte Flag;

        public NullableContextAttribute(byte flag) => Flag = flag;
    }
}
