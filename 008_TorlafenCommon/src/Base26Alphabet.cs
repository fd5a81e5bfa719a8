/*
 * Converts between letter strings and numbers in bijective base 26, where A is 1, Z is 26 and AA
 * is 27, as in spreadsheet column names.
 */
using System;
using System.Linq;

namespace Torlafen.Common
{
    internal static class Base26Alphabet
    {
        /// <summary>
        /// Case is ignored for A to Z; letters outside those ranges come back as their raw
        /// character code, and non-letters give -1.
        /// </summary>
        public static int AlphabetPosition(char letter)
        {
            if (!char.IsLetter(letter)) return -1;

            var alphaPosition = (int)letter;

            if (alphaPosition >= 'A' && alphaPosition <= 'Z')
                alphaPosition -= 'A' - 1;
            else if (alphaPosition >= 'a' && alphaPosition <= 'z')
                alphaPosition -= 'a' - 1;

            return alphaPosition;
        }

        public static char AlphabetFromPosition(int position)
        {
            // Only 1 to 26 map to 'A' through 'Z'; any other position gives '\0'.
            if (position < 1 || position > 'Z' - 'A' + 1) return '\0';

            return (char)(position + 'A' - 1);
        }

        /// <summary>
        /// Example: "AB" is 1×26 + 2 = 28. An empty string gives 0, and checked arithmetic throws
        /// OverflowException once the sum passes int.MaxValue.
        /// </summary>
        public static int ToInt(string letters)
        {
            if (!letters.All(c => char.IsLetter(c)))
                throw new ArgumentException("Argument must be a sequence of alphabet letters.");

            int result = 0;
            var powerOf26 = letters.Count() - 1;
            checked
            {
                foreach (char c in letters)
                    result += AlphabetPosition(c) * (int)Math.Pow('Z' - 'A' + 1, powerOf26--);
            }
            return result;
        }

        public static string ToString(int value)
        {
            var result = "";

            while (value > 0)
            {
                // Subtracting 1 before the modulo maps remainders to 1 to 26 instead of 0 to 25:
                // 28 gives 2 (B), leaving (28-2)/26 = 1 (A), so "AB"; zero or negative input gives
                // "".
                int temp = ((value - 1) % ('Z' - 'A' + 1)) + 1;
                result = AlphabetFromPosition(temp) + result;

                value = value - temp;
                value = value / ('Z' - 'A' + 1);
            }
            return result;
        }
    }
}
