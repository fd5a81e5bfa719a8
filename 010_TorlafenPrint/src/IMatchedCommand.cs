using System.Threading.Tasks;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print
{
    /// <summary>
    /// Glue interface between matching command and command property.
    /// </summary>
    public interface IMatchedCommand
    {
        byte[] GetBytes();
        Task<bool> ForceSendAsync();
        Task<bool> SendAsync();
    }
}
