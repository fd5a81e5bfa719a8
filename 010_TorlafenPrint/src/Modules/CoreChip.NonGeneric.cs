/*
 * Exposes firmware identity from the chip status and turns its string fields into DateTime and
 * Version values, with zero-like defaults when the strings are empty.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Status;
using System;

namespace Torlafen.Print.Modules
{
    public class CoreChip
    {
        internal CoreChip(IHC11Status status, ISendCommands connection)
        {
            Status = status;
            Connection = connection;
        }

        private ISendCommands Connection { get; }

        private IHC11Status Status { get; }

        public string FirmwareChecksum => Status.FirmwareChecksum;

        public DateTime FirmwareDate
        {
            get
            {
                try
                {
                    // Null or empty text gives default(DateTime). Parsing uses the current
                    // culture, and text it cannot parse is caught below and also gives the
                    // default.
                    return string.IsNullOrEmpty(Status.FirmwareDate) ? new DateTime() : DateTime.Parse(Status.FirmwareDate);
                }
                catch (Exception ex) when (ex is ArgumentNullException || ex is FormatException)
                {
                    return new DateTime();
                }
            }
        }

        /// <summary>
        /// Only empty text falls back to 0.0.0. Malformed text is not caught, so the Version
        /// constructor throws to the caller.
        /// </summary>
        public Version FirmwareVersion
            => string.IsNullOrEmpty(Status.FirmwareVersion) ? new Version("0.0.0") : new Version(Status.FirmwareVersion);

        public int PgaVersion => Status.PgaVersion;
    }
}
