/*
 * Describes one extraction status event for an IProgress listener. The kind is fixed at
 * construction, and each static factory sets only the fields that kind uses, leaving the rest at
 * zero or null. The Start kind has no factory and is built through the constructor directly.
 */
namespace Torlafen.WEB
{
    public class ExtractProgress
    {
        internal ExtractProgress(ExtractProgressEvents eventType)
        {
            ExtractEvent = eventType;
        }

        public ExtractProgressEvents ExtractEvent { get; }

        public long PackageTotalBytes { get; private set; }

        public long EntryTotalBytes { get; private set; }

        public long EntryBytesTransferred { get; private set; }

        public string EntryFileName { get; private set; }

        public string ErrorMessage { get; private set; }

        /// <summary>
        /// The counts and file name come from the zip library's progress event for the entry
        /// currently being written.
        /// </summary>
        public static ExtractProgress EntryProgress(long entryTotalBytes, long entryBytesTransferred, string entryFileName)
        {
            return new ExtractProgress(ExtractProgressEvents.EntryProgress)
            {
                EntryTotalBytes = entryTotalBytes,
                EntryBytesTransferred = entryBytesTransferred,
                EntryFileName = entryFileName
            };
        }

        public static ExtractProgress Failure(string errorMessage)
        {
            return new ExtractProgress(ExtractProgressEvents.Failure)
            {
                ErrorMessage = errorMessage
            };
        }

        /// <summary>
        /// Carries the sum of the entries' uncompressed sizes, reported once before any entry is
        /// written.
        /// </summary>
        public static ExtractProgress StartExtracting(long packageTotalBytes)
        {
            return new ExtractProgress(ExtractProgressEvents.Extracting)
            {
                PackageTotalBytes = packageTotalBytes
            };
        }

        public static ExtractProgress Cancel()
        {
            return new ExtractProgress(ExtractProgressEvents.Cancel);
        }

        public static ExtractProgress Success()
        {
            return new ExtractProgress(ExtractProgressEvents.Success);
        }
    }
}
