/*
 * Builds a text banner: the messages are joined with single spaces, optionally flanked by runs of
 * the box character, then wrapped in full-width lines of that character.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Common.Logging
{
    public class BoxedMessage : IMessage
	{
        public BoxedMessage(char boxChar, params string[] messages)
		{
			Messages = messages;
			BoxCharacter = boxChar;
		}

		public IEnumerable<string> Messages { get; set; }
		public char BoxCharacter { get; }
		public int RowsSurrounding { get; set; } = 0;
		public int ColumnsSurrounding { get; set; } = 0;

		/// <summary>
		/// Appends one character per pass; a zero or negative count gives an empty string.
		/// </summary>
		private static string RepeatCharacters(int charCount, char character)
		{
			string output = "";
			for (int i = 0; i < charCount; i++)
			{
				output += character;
			}
			return output;
		}

		public string GetMessage()
		{
			var message = string.Join(" ", Messages);
			//Add spaces around the message
			string filler = RepeatCharacters(ColumnsSurrounding, BoxCharacter);

			//Create each inside line of the box
			if (!string.IsNullOrEmpty(filler))
			{
				// With ColumnsSurrounding 2 and '*', "a b" becomes "** a b **", which is 9
				// characters.
				message = filler + " " + message + " " + filler;
			}
			// Computed once, so every border line matches the padded message width: 9 stars in the
			// example above.
			string boxLine = RepeatCharacters(message.Length, BoxCharacter);

			//Add the box lines to create the box
			for (int i = 0; i < RowsSurrounding; i++)
			{
				// Each pass adds one border line above and one below, so RowsSurrounding 2 yields
				// two star lines on each side; at 0 there are no borders.
				message = boxLine + Environment.NewLine + message + Environment.NewLine + boxLine;
			}

			return message;
		}
    }
}
