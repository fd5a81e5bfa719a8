/*
 * Default roots for one resource set, a UNC share and an HTTPS download folder, both settable.
 */
namespace Torlafen.WEB.Locations
{
    public class DrariLioLocations : IFileStoreLocations
    {
        public string NetworkLocation { get; set; } = @"\\fileserver.example\Software_Testing\RTT\WEBOEM\DrariLio";

        public string DownloadLocation { get; set; } = "https://www.vendor.example/downloads/Updates/DrariLio/Windows";
    }
}
