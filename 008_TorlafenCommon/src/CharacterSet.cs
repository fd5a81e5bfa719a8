/*
 * Defines which characters a text field accepts: each set tests single characters, and
 * StringAllowed applies that test to every character of a string. Supports tells whether this set
 * also covers another set, decided by the other set's type rather than by its characters. Numeric,
 * UppercaseAlphaNumeric, AlphaNumeric and ASCII each accept the narrower ones before them, while
 * Unicode accepts everything.
 */
using System;

namespace Torlafen.Common
{
    [Serializable]
    internal abstract class CharacterSet
    {
        public abstract bool CharacterAllowed(char toTest);

        /// <summary>
        /// Every character is tested even after a failure; an empty string is allowed.
        /// </summary>
        public virtual bool StringAllowed(string toTest)
        {
            bool allowed = true;
            foreach (var c in toTest)
                allowed &= CharacterAllowed(c);
            return allowed;
        }

        public abstract bool Supports(CharacterSet toTest);

        public abstract string Description { get; }
    }

    [Serializable]
    internal class Numeric : CharacterSet
    {
        public override string Description => "Digits only.";

        /// <summary>
        /// char.IsDigit is Unicode-aware, so decimal digits from other scripts pass as well as 0 to
        /// 9.
        /// </summary>
        public override bool CharacterAllowed(char toTest) => char.IsDigit(toTest);

        public override bool Supports(CharacterSet toTest) => toTest is Numeric;
    }

    [Serializable]
    internal class UppercaseAlphaNumeric : CharacterSet
    {
        public override string Description => "Digits and Upper-case Letters.";

        /// <summary>
        /// char.IsUpper and char.IsDigit are Unicode-aware, so upper-case letters and digits beyond
        /// ASCII also pass.
        /// </summary>
        public override bool CharacterAllowed(char toTest) => (char.IsUpper(toTest) || char.IsDigit(toTest));

        public override bool Supports(CharacterSet toTest) => (toTest is Numeric || toTest is UppercaseAlphaNumeric);
    }

    [Serializable]
    internal class AlphaNumeric : CharacterSet
    {
        public override string Description => "Digits, Upper, and Lower-case letters.";

        /// <summary>
        /// char.IsLetter accepts letters of any script, not only A to Z.
        /// </summary>
        public override bool CharacterAllowed(char toTest) => (char.IsDigit(toTest) || char.IsLetter(toTest));
        public override bool Supports(CharacterSet toTest) => (toTest is Numeric || toTest is UppercaseAlphaNumeric || toTest is AlphaNumeric);
    }

    [Serializable]
    internal class ASCII : CharacterSet
    {
        private const string ASCII_URI = "https://ascii.cl/";

        public override string Description => $"Digits, Upper/Lower-case letters, and some symbols.\nSee {ASCII_URI} for more information";

        /// <summary>
        /// Any code below 128 passes, including control characters.
        /// </summary>
        public override bool CharacterAllowed(char toTest) => toTest < 128;

        public override bool Supports(CharacterSet toTest) => (toTest is ASCII || toTest is Numeric || toTest is UppercaseAlphaNumeric || toTest is AlphaNumeric);
    }

    [Serializable]
    internal class ExtendedAlphaNumeric : CharacterSet
    {
        private bool UpperCaseOnly { get; set; }

        public override string Description => $"Digits, {(UpperCaseOnly ? "Upper-case" : "")} Letters, and Special Characters: space $ % * + - . / :";

        public ExtendedAlphaNumeric(bool UpperCaseOnly = true)
        {
            this.UpperCaseOnly = UpperCaseOnly;
        }

        /// <summary>
        /// Only Description is usable on this set; testing characters or asking Supports throws
        /// NotSupportedException.
        /// </summary>
        public override bool CharacterAllowed(char toTest)
        {
            throw new NotSupportedException();
        }

        public override bool Supports(CharacterSet toTest)
        {
            throw new NotSupportedException();
        }
    }

    [Serializable]
    internal class Unicode : CharacterSet
    {
        public override string Description => "Any character.";

        public override bool CharacterAllowed(char toTest) => true;

        /// <summary>
        /// Reports covering every set, ExtendedAlphaNumeric included.
        /// </summary>
        public override bool Supports(CharacterSet toTest) => true;
    }
}
