/*
 * Defines the iColor 200 as an LX910 with its own display name and driver files. It keeps the
 * LX910 settings file name, so configuration follows the base model.
 */
using System.Diagnostics;
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;

namespace Torlafen.Print.OEM
{
    public class IColor200 : Printers.LX910
    {
        public IColor200(IConnectToDevice strategy, PrintQueueInstance printerName, TraceSource traceSource) : base(strategy, printerName, traceSource)
        {

        }
        /// <summary>
        /// The new modifier hides LX910.DefaultDriver, and each read builds a fresh driver record.
        /// </summary>
        public new static PrinterDriverInfo DefaultDriver { get => new("iColor 200 Label", "iColor200_d.dll", "iColor200.inf", Printers.LX910.DefaultDriver.IniName); }
        public override string CodeName => "iColor 200";
        public override IDriverInfo Driver => DefaultDriver;

    }
}
