/*
 * Reports the firmware version, date and checksum, and the PGA version, by reading strings and
 * numbers from the printer status through the core contract.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.Modules
{
    public class CoreChip<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, ICoreChip
    {
        public CoreChip(ICoreContract<TStatus> contract, IManagedInterface<TStatus, TCommand> printer, ITrace trace)
            : base(printer, trace)
        {
            Contract = contract;
        }

        private ICoreContract<TStatus> Contract { get; }

        public ChecksumDatedVersion FirmwareVersion
        {
            get
            {
                // One status snapshot feeds both the version-and-date string and the checksum, so
                // the two come from the same read.
                TStatus status = GetStatus();
                string versionAndDateString = Contract.Hc11VersionNumberAndDate(status).CoerceCharArray();
                string version = versionAndDateString.MaybeSubstring(0, 4);
                // The slice taken from offset 5 is the date part, which ParseString parses with
                // the MM/dd/yyyy pattern below.
                string date = versionAndDateString.MaybeSubstring(5, 10);
                string checksum = Contract.Hc11Checksum(status).CoerceCharArray();

                return ChecksumDatedVersion.ParseString(version, date, checksum, "MM/dd/yyyy");
            }
        }

        /// <summary>
        /// Reads the cached status directly instead of going through GetStatus.
        /// </summary>
        public int PgaVersion => Contract.PgaVersion(Printer.GetCachedStatus());
    }
}
