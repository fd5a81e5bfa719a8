using Torlafen.Common.Logging;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Modules
{
   /// <summary>
   /// <see cref="IEdgeScan"/> status module. This class is responsible for providing helper methods to create and
   /// retrieve a printers status.
   /// </summary>
   public class EdgeScan<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, IEdgeScan
      where TStatus : struct
      where TCommand : IPrinterCommand
   {
      /// <summary>
      /// Creates a Edge Scan module
      /// </summary>
      /// <param name="contract">Contract definition for the printer</param>
      /// <param name="printer">Printer object</param>
      /// <param name="trace">Our tracing object</param>
      public EdgeScan(IEdgeScanContract<TStatus, TCommand> contract, IManagedInterface<TStatus, TCommand> printer,
                      ITrace trace)
         : base(printer, trace) => Contract = contract;

      /// <summary>
      /// Contract definition for this edge scan status definition.
      /// </summary>
      private IEdgeScanContract<TStatus, TCommand> Contract { get; }

      /// <summary>
      /// Gets the current Automatic Alignment calibration value.
      /// </summary>
      public int AutoAlignmentSensorCalibration => Contract.GetAASensorCalibration(GetStatus());

      /// <summary>
      /// Gets the current Automatic Alignment sensor value.
      /// </summary>
      public int AutoAlignmentSensorValue => Contract.GetAASensorValue(GetStatus());

      /// <summary>
      /// Gets or sets whether or not the label edge scanning is enabled.
      /// </summary>
      public IPrinterProperty<bool> EdgeScanEnabled => CreateProperty(
         "Edge Scan Enabled",
         status => Contract.GetScanEnabled(status) != 0,
         value => Contract.HorizontalScanEnabled(value ? (byte)1 : (byte)0));

      /// <summary>
      /// Gets or sets the label edge scan skip count.
      /// </summary>
      public IPrinterProperty<byte> EdgeScanSkipCount => CreateProperty(
         "Edge Scan Skip Count",
         status => Contract.GetScanSkipCount(status),
         value => Contract.HorizontalScanSkipCount(value));
   }
}
