/*
 * A description limited to 64 characters that compares by its text, with plain strings as well as
 * other descriptions.
 */
using System;
using System.Collections.Generic;

namespace Torlafen.Print.Modules
{
    public class PrinterDescription
    {
        public PrinterDescription(string text)
        {
            // Exactly 64 characters is still accepted. A null text throws NullReferenceException
            // here, not ArgumentException.
            if (text.Length > 64)
                throw new ArgumentException($"Cannot set a description text with greater than 64 characters. [CharCount: {text.Length}]", nameof(text));

            Text = text;
        }

        public string Text { get; }

        /// <summary>
        /// The default comparer treats two nulls as equal and a single null as unequal, then falls
        /// back to the Equals override below.
        /// </summary>
        public static bool operator!=(PrinterDescription a, PrinterDescription b) => !EqualityComparer<PrinterDescription>.Default.Equals(a,b);

        public static bool operator ==(PrinterDescription a, PrinterDescription b) => EqualityComparer<PrinterDescription>.Default.Equals(a, b);
        
        public override bool Equals(object obj)
        {
            // Both branches use ordinal, case-sensitive string equality, so "Lab" and "lab"
            // differ.
            if (obj is string s)
                return EqualityComparer<string>.Default.Equals(s, Text);
            else if (obj is PrinterDescription pd)
                return  Text == pd.Text;
            else return false;
            
        }

        public override int GetHashCode()
        {
            // Equal texts give equal hashes, which matches the Equals override.
            return 1249999374 + EqualityComparer<string>.Default.GetHashCode(Text);
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
