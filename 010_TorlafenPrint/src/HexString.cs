/*
 * Pairs text with its hexadecimal form, two hex digits per character, and is built only through
 * two factory methods because the constructor is private. FromRawHex decodes digit pairs into
 * characters, and FromEnglish encodes each character's code; both store the hex in uppercase.
 * Equality compares both forms, and the == and != operators accept any object on the right.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Torlafen.Print
{
    [Serializable]
    [DebuggerDisplay("{English} : {Hex}")]
    public class HexString
    {
        /// <summary>
        /// Do not allow users to directly create instances.
        /// </summary>
        private HexString()
        {
        }

        /// <summary>
        /// Gets the english.
        /// </summary>
        public string English { get; private set; }

        /// <summary>
        /// Gets the hex.
        /// </summary>
        public string Hex { get; private set; }

        /// <summary>
        /// Converts hex to english.
        /// </summary>
        /// <param name="hexString">The hex string.</param>
        /// <returns>
        /// String in english (ASCII form).
        /// </returns>
        public static HexString FromRawHex(string hexString)
        {
            // Each character needs exactly two hex digits, so odd-length input is rejected before
            // decoding; a null argument throws here when Length is read.
            if ((hexString.Length % 2) != 0)
            {
                throw new FormatException("Hex string must have an even number of characters");
            }

            string remainingCharacters = hexString;
            string englishString = "";

            while (remainingCharacters.Length > 0)
            {
                // Consumes the leading pair on each pass; e.g. "4142" yields 'A' and then 'B'.
                string hex = remainingCharacters.Substring(0, 2);

                remainingCharacters = remainingCharacters.Substring(2);

                // Convert to number
                int number = Convert.ToInt32(hex, 16);

                // Convert the number into english ascii
                char englishChar = Convert.ToChar(number);

                englishString += englishChar;
            }

            // Hex is uppercased, so "4a" and "4A" give instances that compare equal, while English
            // keeps exactly what was decoded.
            return new()
            {
                // Populate the return
                English = englishString,
                Hex = hexString.ToUpper(),
            };
        }

        public static HexString FromEnglish(string englishString)
        {
            string hexString = "";
            string remainingCharacters = englishString;

            for (int characterIndex = 0; characterIndex < remainingCharacters.Length; characterIndex++)
            {
                char character = remainingCharacters[characterIndex];
                int characterHex = Convert.ToInt32(character);
                // Each code is written with at least two lowercase digits, for example 'A' becomes
                // "41", and codes above 0xFF produce more than two digits.
                hexString += characterHex.ToString("x2");
            }

            return new()
            {
                // Populate the return
                English = englishString,
                Hex = hexString.ToUpper(),
            };
        }

        public override string ToString()
        {
            return Hex;
        }

        /// <summary>
        /// Delegates to Equals, so comparing with any non-HexString object is false, and null on
        /// both sides counts as equal.
        /// </summary>
        public static bool operator ==(HexString? left, object? right)
        {
            if (left is null)
            {
                return right is null;

            }

            return left.Equals(right);
        }

        public static bool operator !=(HexString? left, object? right)
        {
            if (left is null)
            {
                return right is not null;
            }

            return !left.Equals(right);
        }

        public override bool Equals(object? obj)
        {
            return obj is HexString right
                && English == right.English
                && Hex == right.Hex;
        }

        /// <summary>
        /// Combines both strings, matching the two fields that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 1589791197;
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(English);
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(Hex);
            return hashCode;
        }
    }
}
