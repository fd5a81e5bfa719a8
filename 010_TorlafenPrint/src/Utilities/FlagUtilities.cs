/*
 * Sets or clears bit flags in integer values and in byte-backed enums. Narrow types are widened to
 * int for the bit math and then cast back.
 */
using System;

namespace Torlafen.Print.Utilities
{
    public static class FlagUtilities
    {
        public static TFlags SetByteEnumFlag<TFlags>(this TFlags current, TFlags flag, bool enabled)
            where TFlags : Enum
        {
            // Boxing through object lets the generic enum be unboxed to byte and back; this works
            // only for enums whose underlying type is byte.
            return (TFlags)(object)SetFlag((byte)(object)current,
                                           (byte)(object)flag,
                                           enabled);
        }

        public static byte SetFlag(byte current, byte flag, bool enabled)
        {
            return (byte)SetFlagInt(current,
                                    flag,
                                    enabled);
        }

        public static ushort SetFlag(ushort current, ushort flag, bool enabled)
        {
            return (ushort)SetFlagInt(current,
                                      flag,
                                      enabled);
        }

        public static short SetFlag(short current, short flag, bool enabled)
        {
            return (short)SetFlagInt(current,
                                     flag,
                                     enabled);
        }

        /// <summary>
        /// Handled directly on uint rather than through SetFlagInt.
        /// </summary>
        public static uint SetFlag(uint current, uint flag, bool enabled)
        {
            if (enabled)
            {
                return current | flag;
            }
            return current & ~flag;
        }

        public static int SetFlagInt(int current, int flag, bool enabled)
        {
            if (enabled)
            {
                return current | flag;
            }

            // Clearing ANDs with the complement of flag. Example: current 0b0111 with flag 0b0010
            // and enabled false gives 0b0101.
            return current & ~flag;
        }
    }
}
