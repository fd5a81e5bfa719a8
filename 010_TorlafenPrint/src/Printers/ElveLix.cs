/*
 * Factory signature that builds a TCommand from an offset, a count and two bytes.
 */
namespace Torlafen.Print.Printers
{
    public delegate TCommand MakeSystemPage<TCommand>(byte offset, byte numberOfBytes, byte byte1, byte byte2);
}
