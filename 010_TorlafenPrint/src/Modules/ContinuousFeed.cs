/*
 * Exposes the printer's continuous strip size as a read/write property. Reads turn the cached
 * status into a length through the contract. Writes turn the length's count back into a contract
 * command.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;
using UnitsNet;
using UnitsNet.Units;

namespace Torlafen.Print.Modules
{
   /// <summary>
   /// Status module for the <see cref="IContinuousFeedContract{TStatus, TCommand}"/> contract.
   /// </summary>
   public class ContinuousFeed<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, IContinuousFeed
      where TStatus : struct
      where TCommand : IPrinterCommand
   { 
      internal ContinuousFeed(IContinuousFeedContract<TStatus, TCommand> contract, IManagedInterface<TStatus, TCommand> printer, ITrace trace)
      : base(printer, trace)
      {
         Contract = contract;
      }
      private IContinuousFeedContract<TStatus, TCommand> Contract { get; }
      /// <summary>
      /// The getter builds a new property object on every access. WithValidation is given a
      /// predicate that accepts only lengths from 0.1 to 0.2 inches inclusive.
      /// </summary>
      public IPrinterProperty<LengthResolution<byte, Count300>> StripSize => CreateProperty(
         "Continuous Strip Size",
         status => new LengthResolution<byte, Count300>(Contract.GetStripSize(status)),
         value => Contract.SetStripSize(value.Count)).WithValidation(value => value.Length.Inches >= 0.1 && value.Length.Inches <= 0.2);
   }
}
