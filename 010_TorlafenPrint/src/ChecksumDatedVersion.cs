/*
 * Extends a dated firmware version with a checksum that it stores, prints and parses along with
 * the version and date. ParseString hands version and date to DatedVersion.ParseString and the
 * checksum to FirmwareChecksum.Parse. It then joins the results through the constructor that
 * copies version and date from an existing DatedVersion.
 */
using System;

namespace Torlafen.Print
{
    /// <summary>
    /// DatedVersion with checksum
    /// </summary>
    public record ChecksumDatedVersion : DatedVersion
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ChecksumDatedVersion(Version version, DateTime date, FirmwareChecksum checksum)
            : base(version, date)
        {
            this.checksum = checksum;
        }

        public ChecksumDatedVersion(DatedVersion datedVersion, FirmwareChecksum checksum)
            : this(datedVersion.Version, datedVersion.Date, checksum)
        { }

        #endregion

        /// <summary>
        /// As a field of a record, the checksum takes part in the generated equality, so two values
        /// with the same version and date but different checksums are not equal.
        /// </summary>
        private readonly FirmwareChecksum checksum;

        #region Properties

        public FirmwareChecksum Checksum => checksum;

        #endregion

        #region Methods

        /// <summary>
        /// string version of data
        /// </summary>
        public override string ToString()
        {
            // The output is the version, a space, the date, then the checksum in parentheses, each
            // formatted by its own ToString.
            return string.Format("{0} {1} ({2})", this.Version, this.Date, this.Checksum);
        }

        /// <summary>
        /// Parse from strings and checksum
        /// </summary>
        public static ChecksumDatedVersion ParseString(string versionString, string dateString, string checksumString, string dateFormat)
        {
            // Version and date are parsed first, so a bad version or date fails before the
            // checksum string is read.
            var datedVersion = DatedVersion.ParseString(versionString, dateString, dateFormat);
            var checksum = FirmwareChecksum.Parse(checksumString);
            return new ChecksumDatedVersion(datedVersion, checksum);
        }

        #endregion
    }
}
