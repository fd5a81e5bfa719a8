/*
 * Interprets the paper chip status as roll presence, media type and full and remaining lengths in
 * inches, along with a remaining fraction.
 */
using System;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
    public class PaperChipReader
    {
        internal PaperChipReader(IPaperChipStatus status, ISendCommands connection)
        {
            Status = status;
            Connection = connection;
        }

        private ISendCommands Connection { get; }

        private IPaperChipStatus Status { get; }

        /// <summary>
        /// A media id of 0 is treated as no roll installed.
        /// </summary>
        public Boolean IsRollInstalled => Status.MediaIdNumber != 0;

        public Double MediaInchesFull => Status.MediaLengthFull;

        /// <summary>
        /// Only the remaining length is divided by 100, while the full length is used as stored.
        /// For example, a full length of 1200 and a raw remaining value of 60000 give 600 inches
        /// and a fraction of 0.5.
        /// </summary>
        public Double MediaInchesRemaining => Status.MediaLengthRemaining / 100.0;

        /// <summary>
        /// A zero full length returns 0.0 instead of dividing by zero, and the result is capped at
        /// 1.0.
        /// </summary>
        public Double MediaPercentRemaining => Status.MediaLengthFull == 0 ? 0.0 : Math.Min(1.0, MediaInchesRemaining / MediaInchesFull);

        /// <summary>
        /// Any media id not defined in ContinuousMedia maps to Unknown instead of an undefined enum
        /// value.
        /// </summary>
        public ContinuousMedia PaperInstalled
            => Enum.IsDefined(typeof(ContinuousMedia), Status.MediaIdNumber)
                   ? (ContinuousMedia) Status.MediaIdNumber
                   : ContinuousMedia.Unknown;
    }
}
