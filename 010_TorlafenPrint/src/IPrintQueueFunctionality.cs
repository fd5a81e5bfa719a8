using Torlafen.Print.Connection;
using Torlafen.Print.CustomPrintQueue;

namespace Torlafen.Print
{
    /// <summary>
    /// Gives access to a print queue instance, its controller and its spooler sender, plus
    /// key-based reads and writes of INI values.
    /// </summary>
    public interface IPrintQueueFunctionality
    {
        PrintQueueInstance Instance { get; }
        IQueueController QueueController { get; }
        ISendToSpooler SpoolerSender { get; }

        string GetIniValue(string key);

        void SetIniValue(string key, string value);
    }
}
