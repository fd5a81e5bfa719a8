using Optional;
using Torlafen.Common.Logging;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;
using UnitsNet;
using UnitsNet.Units;

namespace Torlafen.Print.Modules
{
   /// <summary>
   /// Module for the Alignment properties on a print device.
   /// </summary>
   public class Alignment<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, IAlignment
      where TStatus : struct
      where TCommand : IPrinterCommand
   {
      /// <summary>
      /// Creates an instance of the Alignment module
      /// </summary>
      /// <param name="printer">Printer device for access</param>
      /// <param name="contract">Contract definition</param>
      /// <param name="trace">Our tracing object</param>
      public Alignment(IManagedInterface<TStatus, TCommand> printer, IDieCutAlignmentContract<TStatus, TCommand> contract, ITrace trace)
         : base(printer, trace)
      {
         Contract = contract;
      }

      /// <summary>
      /// Contract definition
      /// </summary>
      private IDieCutAlignmentContract<TStatus, TCommand> Contract { get; }

      /// <summary>
      /// Gets the user distance between this printing device's cutter and the get direction home sensor.
      /// </summary>
      public IPrinterProperty<LengthResolution<sbyte, Count300>> UserCutterOffset => CreateProperty(
         "User Cutter Offset",
         status => new LengthResolution<sbyte, Count300>(Contract.UserCutterOffset(status)),
         value => Contract.UserCutterOffset(value.Count));

      /// <summary>
      /// Gets the user distance between this printing device's sensor to label pigment data zone.
      /// </summary>
      public IPrinterProperty<LengthResolution<sbyte, Count300>> UserHorizontalOffset => CreateProperty(
         "User Horizontal Offset",
         status => new LengthResolution<sbyte, Count300>(Contract.UserHorizontalOffset(status)),
         value => Contract.UserHorizontalOffset(value.Count));

      /// <summary>
      /// Gets the user distance between this printing device's sensor to label present sensor.
      /// </summary>
      public IPrinterProperty<LengthResolution<sbyte, Count300>> UserPresentOffset => CreateProperty(
         "User Present Offset",
         status => new LengthResolution<sbyte, Count300>(Contract.UserPresentOffset(status)),
         value => Contract.UserPresentOffset(value.Count));

      /// <summary>
      /// Gets the user distance between this printing device's sensor to the begin print position.
      /// </summary>
      public IPrinterProperty<LengthResolution<sbyte, Count300>> UserTopOfFormOffset => CreateProperty(
         "User Top of Form Offset",
         status => new LengthResolution<sbyte, Count300>(Contract.UserTopOfFormOffset(status)),
         value => Contract.UserTopOfFormOffset(value.Count));

      /// <summary>
      /// The factory distance between this printing device's cutter and the get direction home sensor.
      /// </summary>
      public IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryCutterOffset => CreateProperty(
         "Factory Cutter Distance",
         status => new LengthResolution<ushort, Count1200>(Contract.FactoryCutterDistance(status)),
         value => Contract.FactoryCutterDistance(value.Count));

      /// <summary>
      /// The factory distance between this printing device's sensor to label pigment data zone.
      /// </summary>
      public IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryHorizontalOffset => CreateProperty(
         "Factory Horizontal Distance",
         status => new LengthResolution<ushort, Count1200>(Contract.FactoryHorizontalDistance(status)),
         value => Contract.FactoryHorizontalDistance(value.Count));

      /// <summary>
      /// The factory distance between this printing device's sensor to label present sensor.
      /// </summary>
      public IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryPresentOffset => CreateProperty(
         "Factory Present Distance",
         status => new LengthResolution<ushort, Count1200>(Contract.FactoryPresentDistance(status)),
         value => Contract.FactoryPresentDistance(value.Count));

      /// <summary>
      /// The factory distance between this printing device's sensor to the begin print position.
      /// </summary>
      public IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryTopOfFormOffset => CreateProperty(
         "Factory Top of Form Distance",
         status => new LengthResolution<ushort, Count1200>(Contract.FactoryTopOfFormDistance(status)),
         value => Contract.FactoryTopOfFormDistance(value.Count));
   }
}
