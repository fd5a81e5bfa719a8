/*
 * Identifies a print queue port found under the Internet Print Provider ports key.
 */
namespace Torlafen.Print
{
    using System.Diagnostics;

    [DebuggerDisplay("{PortName}")]
    public record InternetPrintProviderPortInfo(string PortName) : IPortInfo
    {
    }
}
