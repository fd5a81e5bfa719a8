/*
 * Defines the SmartWrite cassette printer as a CassetteEvo with its own display name, driver
 * library and installer file.
 */
using System.Diagnostics;
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.Printers;

namespace Torlafen.Print.OEM
{
    public class SmartWrite_Cassette : Printers.CassetteEvo
    {
        public SmartWrite_Cassette(IConnectToDevice strategy, PrintQueueInstance printerName, TraceSource traceSource) : base(strategy, printerName, traceSource)
        {

        }
        /// <summary>
        /// Reuses the CassetteEvo settings file name. Driver returns a newly built record on every
        /// read, because this is a getter and not a field.
        /// </summary>
        public new static PrinterDriverInfo DefaultDriver { get => new("SmartWrite Cassette Printer", "PT_Cass_SW_d.dll", "CassetteSW.inf", Printers.CassetteEvo.DefaultDriver.IniName); }
        public override string CodeName => "SmartWrite Cassette Printer";
        public override IDriverInfo Driver => DefaultDriver;
    }
}
