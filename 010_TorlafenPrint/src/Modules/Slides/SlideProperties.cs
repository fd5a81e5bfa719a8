/*
 * Exposes slide printer state and controls through a slide contract. Read-only values are
 * recomputed from a fresh GetStatus on every access, and settings are printer properties. The two
 * commands send contract bytes to the printer, and preloading also reads the ribbon module for the
 * layer count and heat.
 */
using System;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Modules.Ribbon;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Modules.Slides;

public class SlideProperties<TStatus, TByteCommand> : CachedStateModule<TStatus, TByteCommand>, ISlideProperties where TStatus : struct where TByteCommand : IPrinterCommand
{
  public SlideProperties(ISlideContract<TStatus, TByteCommand> contract, IManagedInterface<TStatus, TByteCommand> printer, IRibbonModule ribbon, ITrace trace) : base(printer, trace)
  {
    Contract = contract;
    RibbonProperties = ribbon;
  }

  public ISlideContract<TStatus, TByteCommand> Contract { get; }

  public IRibbonModule RibbonProperties { get; }

  public bool CartridgeHasBeenRemoved => Contract.GetSlideCartridgeRemovedFlag(GetStatus()) == 0;

  public IPrinterProperty<byte> MediaType => CreateProperty("Media Type", Contract.GetMediaType, Contract.SetMediaType);

  /// <summary>
  /// The setter fetches a current status from GetStatus, because the contract needs it along with
  /// the new mode.
  /// </summary>
  public IPrinterProperty<bool> PreloadMode => CreateProperty("Printer Control Mode", status => Contract.GetPreloadModeEnabled(status), value => Contract.SetPreloadMode(GetStatus(), value));

  public PrintStatus_Slide PrintingStatus => (PrintStatus_Slide)Contract.GetPrintingStatus(GetStatus());

  public int SlideCarrierOverage { get; }
  
  /// <summary>
  /// The serial bytes become uppercase hex without dashes, so {0x0A, 0x1B} gives "0A1B".
  /// </summary>
  public string SlideCartridgeSerial => BitConverter.ToString(Contract.GetSlideCartridgeSerialNumber(GetStatus())).Replace("-", "");

  public bool SlideOutputFull => Contract.GetOutputFlag(GetStatus()) == 0x80;
  
  /// <summary>
  /// Convert.ToByte throws OverflowException for values above 255.
  /// </summary>
  public IPrinterProperty<ushort> SlidesLeft => CreateProperty("Slides Left", Contract.GetSlidesLeft, value => Contract.SetSlidesLeft(Convert.ToByte(value)));

  /// <summary>
  /// Clamped at zero so the subtraction cannot wrap round in the ushort cast.
  /// </summary>
  public ushort SlidesRemaining => (ushort)Math.Max(0, SlidesLeft.Value - SlideCarrierOverage);

  public Task<bool> LoadAndEjectSlideAsync()
  {
    Trace.Info("Sending Load and Eject slide command");
    return Printer.SafeSendByteCommandAsync(Contract.DoSlideLoadAndEjectCycle());
  }

  public async Task<bool> PreloadSlide()
  {
    try
    {
      // Mono sends 1 layer with the black heat and CMYK sends 4 with the colour heat. Any other
      // ribbon throws, and the catch turns that into false.
      var (layers, printHeatSetting) = RibbonProperties.RibbonType switch
      {
        RibbonModels.Mono => ((byte)1, RibbonProperties.OverallBlackPrintHeat.Value),
        RibbonModels.CMYK => ((byte)4, RibbonProperties.OverallColorPrintHeat.Value),
        _ => throw new InvalidOperationException($"Cannot send preload slide to invalid ribbon type = {RibbonProperties.RibbonType}")
      };

      return await Printer.SafeSendByteCommandAsync(Contract.DoPreloadSlide(layers, printHeatSetting)).ConfigureAwait(false);
    }
    catch (Exception e)
    {
      Trace.Error(ExceptionMessage.Handled(e, "Sending PreLoadSlide: "));
      return false;
    }
  }
}
