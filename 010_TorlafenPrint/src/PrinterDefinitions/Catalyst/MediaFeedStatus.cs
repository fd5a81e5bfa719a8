namespace Torlafen.Print.PrinterDefinitions.Catalyst
{
    /// <summary>
    /// Media states named for feed checks, as values of <see cref="MediaStatus_Catalyst"/>.
    /// </summary>
    public static class MediaFeedStatus
    {
        /// <summary>No media flag is set: nothing is fed.</summary>
        public const MediaStatus_Catalyst NoMediaFed = MediaStatus_Catalyst.NoStatus;
    }
}
