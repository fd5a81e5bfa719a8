/*
 * Sources for DNS lookup results, coded zero for Bonjour and one for a server.
 */
namespace Torlafen.Print
{
    public enum DnsSources
    {
        Bonjour = 0,
        Server = 1,
    }
}
