/*
 * Delegate that builds one command from an offset, a count and two bytes.
 */
namespace Torlafen.Print.PrinterDefinitions
{
    public delegate TCommand MakeSystemPage<TCommand>(byte offset, byte numberOfBytes, byte byte1, byte byte2);
}
