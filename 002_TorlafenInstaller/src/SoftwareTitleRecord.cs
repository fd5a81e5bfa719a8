/*
 * Wraps a SoftwareTitle value: text that exactly matches an enum name becomes a record, any other
 * text gives null, and implicit conversions go to and from the bare enum.
 */
using System;

namespace Torlafen.Installer
{
	public record SoftwareTitleRecord(SoftwareTitle Value)
	{
		public static SoftwareTitleRecord? TryParse(string stringValue)
		{
			if (Enum.TryParse(stringValue, out SoftwareTitle result))
			{
				return new SoftwareTitleRecord(result);
			}
			else
			{
				return null;
			}
		}
		public static implicit operator SoftwareTitle(SoftwareTitleRecord wrapped) => wrapped.Value;
		public static implicit operator SoftwareTitleRecord(SoftwareTitle value) => new SoftwareTitleRecord(value);
	}
}
