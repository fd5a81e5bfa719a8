using System;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Modules
{
   /// <summary>
   /// Cut counter data module
   /// </summary>
   public class CutCounter<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, ICutCounter
      where TStatus : struct
      where TCommand : IPrinterCommand
   {
      /// <summary>
      /// Creates a cut counter to read the General Status Data
      /// </summary>
      /// <param name="contract">Contract definition for the device</param>
      /// <param name="printer">Printer object for access</param>
      /// <param name="trace">Our tracing object</param>
      internal CutCounter(ITrackCutCount<TStatus, TCommand> contract, IManagedInterface<TStatus, TCommand> printer, ITrace trace)
         : base(printer, trace)
      {
         Contract = contract;
      }

      private ITrackCutCount<TStatus, TCommand> Contract { get; }

      /// <summary>
      /// The cuts since the last reset
      /// </summary>
      public int CutsSinceLastReset => Convert.ToInt32(Contract.CutsSinceLastReset(GetStatus()));

      /// <summary>
      /// The total general cut count
      /// </summary>
      public int TotalNumberOfCuts => Convert.ToInt32(Contract.TotalNumberOfCuts(GetStatus()));

      public async Task<bool> ResetCutCounterAsync()
      {
         return await Printer.SafeSendByteCommandAsync(Contract.GetResetCutCounterCommand())
                             .ConfigureAwait(false);
      }
   }
}
