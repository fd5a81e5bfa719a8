/*
 * Internal media position states, with Unknown as the last code, four.
 */
namespace Torlafen.Print
{
    internal enum MediaStatus
    {
        PaperIn = 0,
        PaperAtTOF = 1,
        PaperAtPresent = 2,
        PaperAtRFID = 3,
        Unknown = 4
    }
}
