using System;

namespace Torlafen.Print.Utilities
{
    /// <summary>
    /// Helpers for the ASCII text fields of status structs.
    /// </summary>
    public static class StringUtilities
    {
        /// <summary>
        /// The part of the string that exists from startIndex, at most length characters; empty
        /// when the string is shorter.
        /// </summary>
        public static string MaybeSubstring(this string value, int startIndex, int length)
        {
            if (value == null || startIndex >= value.Length) return string.Empty;
            return value.Substring(startIndex, Math.Min(length, value.Length - startIndex));
        }

        /// <summary>
        /// The characters as a string, ending at the first NUL.
        /// </summary>
        public static string CoerceCharArray(this char[] chars)
        {
            if (chars == null) return string.Empty;
            var text = new string(chars);
            var end = text.IndexOf('\0');
            return end < 0 ? text : text.Substring(0, end);
        }
    }
}
