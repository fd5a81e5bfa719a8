/*
 * Holds a serial number of at most 10 characters, the width of the serial field in the info-page
 * block, and converts implicitly to and from string so it can be used wherever a string is
 * expected.
 */
using System;

namespace Torlafen.Print.PrinterDefinitions
{
    /// <summary>
    /// The printer's serial number as stored in the info page.
    /// </summary>
    public record InfoPageSerial
    {
        /// <summary>Constructor</summary>
        /// <param name="value">The serial number of the printer.</param>
        public InfoPageSerial(string value)
        {
            // Exactly 10 characters is allowed; 11 throws.
            if (value.Length is > 10)
            {
                throw new ArgumentException($"Cannot exceed 10 characters for serial number");
            }

            Value = value;
        }

        /// <summary>The serial number of the printer.</summary>
        public string Value { get; }

        /// <summary>Serial Number Converstion</summary>
        /// <param name="value">value</param>
        public static implicit operator string(InfoPageSerial value)
        {
            return value.Value;
        }

        /// <summary>Serial Number Converstion</summary>
        /// <param name="value">value</param>
        public static implicit operator InfoPageSerial(string value)
        {
            // Converting from a string goes through the constructor, so the same length check
            // applies.
            return new InfoPageSerial(value);
        }
    }
}
