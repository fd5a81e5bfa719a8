/*
 * Defines the CLP-V8 as a Catalyst printer that differs only in code name and driver information,
 * and it names its own settings file.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.IO;
using Torlafen.Print.Modules;
using Torlafen.Print.PrinterDefinitions.LX910;
using Torlafen.Print.Utilities;
using System.Diagnostics;

namespace Torlafen.Print.OEM.Welvilin
{
    public class CLPv8 : Printers.Catalyst
    {
        /// <summary>
        /// A single static instance is created once and shared. Driver returns this same object on
        /// every call.
        /// </summary>
        public static PrinterDriverInfo DefaultDriver = new PrinterDriverInfo("CLP-V8", "LP_140_d.dll", "CLP-V8.inf", "LP_Catalyst.ini");
        /// <summary>
        /// Protected internal, so outside code obtains instances through the registry's factory
        /// lambda.
        /// </summary>
        protected internal CLPv8(IConnectToDevice strategy, PrintQueueInstance printer, TraceSource traceSource) : base(strategy, printer, traceSource)
        {

        }
        public override string CodeName => "CLP-V8";
        public override IDriverInfo Driver => DefaultDriver;
    }
}
