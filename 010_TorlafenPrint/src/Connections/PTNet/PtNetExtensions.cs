/*
 * Reports whether a printer's connection is a PtNetApi, by a type test alone.
 */
using Torlafen.Print;
using Torlafen.Print.Connections.PTNet;

namespace Torlafen.Print.Connections.PTNet;
public static class PtNetExtensions
{
    public static bool IsPtNetPrinter(this ITorlafenPrinter printer)
    {
        return printer.Connection is PtNetApi;
    }
}
