/*
 * Gives a resource set its network share root and its download root.
 */
namespace Torlafen.WEB.Locations
{
    public interface IFileStoreLocations 
    {
        string NetworkLocation { get; }

        string DownloadLocation { get; }
    }
}
