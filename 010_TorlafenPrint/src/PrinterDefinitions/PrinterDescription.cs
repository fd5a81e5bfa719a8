/*
 * Wraps a printer description of at most 64 characters and compares it by its text, both with
 * other descriptions and with plain strings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Torlafen.Print.PrinterDefinitions
{
	public class PrinterDescription
	{
		public PrinterDescription(string text)
		{
			// Exactly 64 characters is accepted, while 65 or more throws, so a constructed
			// description always holds 0 to 64 characters.
			if (text.Length > 64)
				throw new ArgumentException(
					$"Cannot set a description text with greater than 64 characters. [CharCount: {text.Length}]",
					nameof(text));
			Text = text;
		}

		public string Text { get; }

		#region Equals and Ops
		public static bool operator !=(PrinterDescription a, PrinterDescription b)
		{
			return !EqualityComparer<PrinterDescription>.Default.Equals(a, b);
		}

		public static bool operator ==(PrinterDescription a, PrinterDescription b)
		{
			return EqualityComparer<PrinterDescription>.Default.Equals(a, b);
		}


		/// <summary>
		/// A string argument is matched against Text directly. Any other type, including null,
		/// gives false.
		/// </summary>
		public override bool Equals(object obj)
		{
			var s = obj as string;
			if(s != null)
			{
				return EqualityComparer<string>.Default.Equals(s, Text);
			}

			var cmp = obj as PrinterDescription;
			if (cmp != null)
			{
				return this.Text == (cmp.Text);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return 1249999374 + EqualityComparer<string>.Default.GetHashCode(Text);
		}
		#endregion Equals and Ops

		public override string ToString()
		{
			return Text;
		}

	}
}
