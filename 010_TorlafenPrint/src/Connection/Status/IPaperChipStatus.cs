/*
 * Media id, full media length and remaining length; the full length is a ushort and the remaining
 * length an int.
 */
namespace Torlafen.Print.Connection.Status
{
    internal interface IPaperChipStatus
    {
        byte MediaIdNumber { get; }
        ushort MediaLengthFull { get; }
        int MediaLengthRemaining { get; }
    }
}
