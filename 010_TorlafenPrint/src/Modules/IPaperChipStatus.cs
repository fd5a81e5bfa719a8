/*
 * Reports the media id number, the full media length, and the remaining media length.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Management;

namespace Torlafen.Print.Modules
{
	internal interface IPaperChipStatus
	{
		byte MediaIdNumber { get; }
		ushort MediaLengthFull { get; }
		int MediaLengthRemaining { get; }
	}
}
