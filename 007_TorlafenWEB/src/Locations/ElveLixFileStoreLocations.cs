/*
 * Default roots for one resource set, a UNC share and an HTTPS download folder, both settable at
 * runtime.
 */
namespace Torlafen.WEB.Locations
{
    public class ElveLixFileStoreLocations : IFileStoreLocations
    {
        public string NetworkLocation { get; set; } = @"\\fileserver.example\Software_Testing\RTT\WEBOEM\ElveLix";

        public string DownloadLocation { get; set; } = "https://www.vendor.example/downloads/Updates/ElveLix/Windows";
    }
}
