/*
 * Defines the CIJ4800 as an LX500 that differs only in code name and driver information.
 */
using System.Diagnostics;

using Torlafen.Print.Connection;
using Torlafen.Print.Modules;

namespace Torlafen.Print.OEM.DrariLio
{
    public class CIJ4800 : Printers.LX500
    {
        /// <summary>
        /// Created once as a static field that reuses the LX500 settings file name, so Driver
        /// always returns this one shared instance.
        /// </summary>
        public static PrinterDriverInfo DefaultDriver = new PrinterDriverInfo("CIJ4800", "PT_500_d.dll", "HT_CIJ4800.inf", Printers.LX500.DefaultDriver.IniName);
        protected internal CIJ4800(IConnectToDevice strategy, PrintQueueInstance printer, TraceSource traceSource) : base(strategy, printer, traceSource)
        {

        }
        public override string CodeName => "CIJ4800";
        public override IDriverInfo Driver => DefaultDriver;
    }
}
