/*
 * Carries one download status event to an IProgress listener: the event kind plus, depending on
 * the kind, byte counts, a completion fraction or an error code and message. Each instance is
 * built from an event kind, and the static factories fill only the fields that kind uses.
 */
namespace Torlafen.WEB
{
    public class DownloadProgress
    {
        public enum EventType
        {
            Started,
            EntryProgress,
            Failure,
            Success,
            Cancel
        }

        /// <summary>
        /// Stays None except on events made by CreateErrorEvent.
        /// </summary>
        public FileOperationError Error { get; private set; } = FileOperationError.None;

        internal DownloadProgress(EventType eventType)
        {
            DownloadEvent = eventType;
        }

        public long BytesDownloaded { get; private set; }

        public EventType DownloadEvent { get; }

        public string ErrorMessage { get; private set; }

        public double PercentDownloaded { get; private set; }

        public long TotalBytes { get; private set; }

        public static DownloadProgress CreateErrorEvent(FileOperationError errorReceived, string errorMessage)
        {
            return new DownloadProgress(EventType.Failure)
            {
                Error = errorReceived,
                ErrorMessage = errorMessage
            };
        }

        public static DownloadProgress CreateCancelEvent()
        {
            return new DownloadProgress(EventType.Cancel);
        }

        public static DownloadProgress CreateSuccessEvent()
        {
            return new DownloadProgress(EventType.Success);
        }

        /// <summary>
        /// The integer percent is stored as a fraction, so 45 becomes 0.45 and PercentDownloaded
        /// ranges from 0 to 1 for inputs from 0 to 100.
        /// </summary>
        public static DownloadProgress CreateUpdate(long totalBytes, long bytesDownloaded, int percentDownloaded)
        {
            return new DownloadProgress(EventType.EntryProgress)
            {
                TotalBytes = totalBytes,
                BytesDownloaded = bytesDownloaded,
                PercentDownloaded = percentDownloaded / 100.0
            };
        }
    }
}
