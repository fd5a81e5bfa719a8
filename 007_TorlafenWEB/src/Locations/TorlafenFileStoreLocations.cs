/*
 * Default roots. The download root ends in a slash, so Path.Combine adds no extra separator.
 */
namespace Torlafen.WEB.Locations
{
    public class TorlafenFileStoreLocations : IFileStoreLocations
    {
        public string NetworkLocation { get; set; } = @"\\fileserver.example\Software_Testing\RTT\WEB";

        public string DownloadLocation { get; set; } = "https://www.vendor.example/downloads/Updates/TorlafenPrintHub/Windows/";
    }
}
