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
            string message = Messages.First();
            string colDelimLine = RepeatCharacters(ColumnsSurrounding, BoxCharacter);

            if (!string.IsNullOrEmpty(colDelimLine))
            {
                message = colDelimLine + " " + message + " " + colDelimLine;
            }

            string rowDelimLine = RepeatCharacters(message.Length, BoxCharacter);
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
