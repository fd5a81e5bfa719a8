/*
 * The two model kinds, Cassette and Slide, take the implicit values 0 and 1.
 */
namespace Torlafen.Print.Connections.PTNet
{
    public enum PtNetModels
    {
        Cassette,
        Slide
    }
}
