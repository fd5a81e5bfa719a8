/*
 * Web selects download objects; LocalNetwork selects network-share objects.
 */
namespace Torlafen.WEB
{
    public enum FileStoreTransferMode
    {
        Web,
        LocalNetwork
    }
}
