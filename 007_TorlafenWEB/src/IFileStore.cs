/*
 * Creates fetch objects for relative resource paths according to a transfer mode.
 */
using Torlafen.WEB.Locations;

namespace Torlafen.WEB
{
    public interface IFileStore
    {
        IFileStoreLocations FileStoreLocations { get; }

        FileStoreTransferMode Mode { get; }

        IFileStoreObject CreateFileStoreObject(string resourceUri);
    }
}
