/*
 * Wraps one print queue instance with a queue controller, a spooler sender and access to the
 * settings section of its ini file. The queue controller is disposed together with this object.
 * Ini reads and writes open the file path afresh on each call.
 */
using Torlafen.Common.Logging;
using Torlafen.FileSystem;
using Torlafen.Print.Connection;
using Torlafen.Print.CustomPrintQueue;
using System;
using Torlafen.Common.Ini;

namespace Torlafen.Print
{
    /// <summary>
    ///     Provides queue control, spooler sending and ini settings access
    ///     for a single <see cref="PrintQueueInstance" />.
    /// </summary>
    /// <seealso cref="Torlafen.Print.IPrintQueueFunctionality" />
    public class PrintQueueFunctions : IPrintQueueFunctionality
    {
        internal PrintQueueFunctions(PrintQueueInstance instance, ITrace trace)
        {
            // Must run first, because the spooler sender below reads QueueName, which goes through
            // Instance.
            Instance = instance ?? throw new ArgumentNullException(nameof(instance));
            SynchPrintQueue = new SynchPrintQueue(instance.QueueName, trace);
            SpoolerSender = new SpoolerFileSender(QueueName, trace);
        }

        public PrintQueueInstance Instance { get; }
        /// <summary>
        /// Exposes the same SynchPrintQueue object that Dispose releases.
        /// </summary>
        public IQueueController QueueController => SynchPrintQueue;
        public ISendToSpooler SpoolerSender { get; }

        public string QueueName => Instance.QueueName; //likely duplicated but saves lots of time as an interface
        private SynchPrintQueue SynchPrintQueue { get; }

        public void Dispose()
        {
            SynchPrintQueue.Dispose();
        }

        /// <summary>
        /// Builds a new IniFile from the instance's current path on each call and always reads from
        /// the "settings" section.
        /// </summary>
        public string GetIniValue(string key)
        {
            var myIni = new IniFile(Instance.GetIniFilePath());
            return myIni.IniReadValue("settings", key);
        }

        public void SetIniValue(string key, string value)
        {
            var myIni = new IniFile(Instance.GetIniFilePath());
            myIni.IniWriteValue("settings", key, value);
        }

        public override string ToString() => Instance.ToString();
    }
}
