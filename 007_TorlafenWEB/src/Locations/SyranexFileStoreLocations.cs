/*
 * Default roots for one resource set, a UNC share and a plain HTTP download folder, both settable.
 */
namespace Torlafen.WEB.Locations
{
    public class SyranexFileStoreLocations : IFileStoreLocations
    {
        public string NetworkLocation { get; set; } = @"\\fileserver.example\Software_Testing\RTT\WEBOEM\Syranex";

        public string DownloadLocation { get; set; } = @"http://autoupdate.labels.example/J4000/Release";
    }
}
