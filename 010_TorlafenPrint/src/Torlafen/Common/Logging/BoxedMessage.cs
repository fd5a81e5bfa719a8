/*
 * Renders a list of lines as a text box drawn with a single character. GetMessage pads every line
 * to the length of the longest one. It can then flank each line with ColumnsSurrounding box
 * characters and a space. Finally it wraps the block in RowsSurrounding full-width rows above and
 * below.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace Torlafen.Common.Logging
{
    internal class BoxedMessage : IMessage
    {
        public IEnumerable<string> Messages { get; set; }
        public char BoxCharacter { get; }
        public int RowsSurrounding { get; set; }
        public int ColumnsSurrounding { get; set; }

        public BoxedMessage(char boxChar, params string[] messages)
        {
            Messages = messages;
            BoxCharacter = boxChar;
        }

        /// <summary>
        /// Builds a string of charCount copies of the character; a count of zero or less gives an
        /// empty string.
        /// </summary>
        private static string RepeatCharacters(int charCount, char character)
        {
            string s = "";
            for (int i = 0; i < charCount; i++)
            {
                s += character.ToString();
            }
            return s;
        }

        public string GetMessage()
        {
            List<string> lines = Messages.ToList();
            // With no lines the width is 0, so the result holds only empty row lines separated by
            // newlines.
            int width = lines.Count == 0 ? 0 : lines.Max(m => m.Length);
            string colDelimLine = RepeatCharacters(ColumnsSurrounding, BoxCharacter);

            if (!string.IsNullOrEmpty(colDelimLine))
            {
                // Example with '*', ColumnsSurrounding 1 and the lines ab and abcd: width is 4, so
                // each line becomes "* ab   *" or "* abcd *", 8 characters wide, and width becomes
                // 4 + 2 + 2 = 8.
                lines = lines.Select(m => colDelimLine + " " + m.PadRight(width) + " " + colDelimLine).ToList();
                width += 2 * colDelimLine.Length + 2;
            }
            else
            {
                lines = lines.Select(m => m.PadRight(width)).ToList();
            }

            string message = string.Join(Environment.NewLine, lines);
            string rowDelimLine = RepeatCharacters(width, BoxCharacter);
            // Each pass adds one row above and one below, so RowsSurrounding 2 gives two rows on
            // each side. The rows match the line width because width already counts the side
            // columns and spaces.
            for (int i = 0; i < this.RowsSurrounding; ++i)
            {
                message = rowDelimLine + Environment.NewLine +
                          message + Environment.NewLine +
                          rowDelimLine;
            }

            return message;
        }
    }
}
