/*
 * Stands in for a system print queue, keeping INI settings in an in-memory dictionary and
 * supplying a FakeQueueController.
 */
namespace Torlafen.Print.Mock
{
    using System.Collections.Generic;

    using Torlafen.Print.Connection;

    public class FakeSystemPrinter : IPrintQueueFunctionality
    {
        public FakeSystemPrinter(PrintQueueInstance instance)
        {
            this.Instance = instance;
        }

        public PrintQueueInstance Instance { get; }

        public ISendToSpooler SpoolerSender => null!;

        private Dictionary<string, string> IniValues { get; } = new Dictionary<string, string>();

        public string GetIniValue(string key)
        {
            // A missing key returns null rather than throwing. SetIniValue adds a key or
            // overwrites its value, so a test reads back exactly what it set.
            if (this.IniValues.ContainsKey(key))
            {
                return this.IniValues[key];
            }

            return null!;
        }

        public void SetIniValue(string key, string value)
        {
            this.IniValues[key] = value;
        }

        public CustomPrintQueue.IQueueController QueueController { get; } = new FakeQueueController();
    }
}
