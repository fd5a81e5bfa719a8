/*
 * Defines the IColor 250 as an LX610 with its own display name and driver files. It keeps the
 * LX610 settings file name for configuration.
 */
using System.Diagnostics;
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;


namespace Torlafen.Print.OEM
{
    public class IColor250 : Printers.LX610
    {
        public IColor250(IConnectToDevice strategy, PrintQueueInstance printerName, TraceSource traceSource) : base(strategy, printerName, traceSource)
        {

        }
        /// <summary>
        /// Hides LX610.DefaultDriver. Code that reads the base class statically still gets the
        /// LX610 driver.
        /// </summary>
        public new static PrinterDriverInfo DefaultDriver { get => new("IColor 250 Label", "iColor250_d.dll", "IColor250.inf", Printers.LX610.DefaultDriver.IniName); }
        public override string CodeName => "IColor 250";
        public override IDriverInfo Driver => DefaultDriver;

    }
}
