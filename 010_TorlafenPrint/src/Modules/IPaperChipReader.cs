/*
 * Media-roll readings. The public interface presents them as lengths, a ratio and a media value.
 * The internal status contract supplies the raw id byte, the full length as a ushort and the
 * remaining length as a byte array.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Primitives.IntegerResolution;
using Torlafen.Print.Primitives.IntegerResolution.Granularity;
using UnitsNet;

namespace Torlafen.Print.Modules
{
    public interface IPaperChipReader
    {
        bool IsRollInstalled { get; }
        LengthResolution<ushort, Count1> MediaInchesFull { get; }
        LengthResolution<int, Count100> MediaInchesRemaining { get; }
        /// <summary>
        /// Returns a 0.0-1.0 ratio of media remaining.
        /// </summary>
        double MediaPercentRemaining { get; }
        ContinuousMedia PaperInstalled { get; }

    }

    internal interface IPaperChipStatus<TStatus>
    {
        byte MediaIdNumber(TStatus status);
        ushort MediaLengthFull(TStatus status);
        /// <summary>
        /// Remaining length comes as bytes, whereas the public MediaInchesRemaining is int-backed,
        /// so an implementation has to assemble the bytes into one value.
        /// </summary>
        byte[] MediaLengthRemaining(TStatus status);
    }
}
