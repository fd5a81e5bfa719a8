/*
 * Holds the spit counts a cartridge has used and turns them into ink levels. FromStatusValues
 * scales each raw colour count by the multiplier and looks up the capacity from brand, ink type
 * and cartridge id. The level methods compare usage with 90% of that capacity, and the most-used
 * colour decides the state of the whole cartridge.
 */
using System;

namespace Torlafen.Print.Modules;

/// <summary>
/// Represents the immutable parameters and some meta-information about an ink cartridge that was at some time installed in the printer.
/// </summary>
public record InkCartridgeState
{
  /// <summary>
  /// Represents the immutable parameters and some meta-information about an ink cartridge that was at some time installed in the printer.
  /// </summary>
  public InkCartridgeState(PenModels brand, InkJetType inkType, long maxSpits, long cyanSpits, long magentaSpits, long yellowSpits)
  {
    Brand = brand;
    InkType = inkType;
    CyanSpitsUsed = cyanSpits;
    MagentaSpitsUsed = magentaSpits;
    YellowSpitsUsed = yellowSpits;
    MaxSpits = maxSpits;
  }

  /// <summary>
  /// Returns null when the id maps to no brand. A brand missing from GetMaxSpits, or an unknown
  /// Juno ink type, throws instead.
  /// </summary>
  public static InkCartridgeState? FromStatusValues(LogicalCartridgeID id, bool isEddie, uint cyanSpits, uint magentaSpits, uint yellowSpits, int multiplier)
  {
    PenModels? brand = CartridgeUtilities.GetBrand(id);
    if (brand is null)
      return null;

    var inkType = isEddie ? InkJetType.Edible : CartridgeUtilities.GetInkType(id);

    // Widening to long before multiplying keeps large counts from overflowing 32 bits.
    long cyan = Convert.ToInt64(cyanSpits) * multiplier;
    long magenta = Convert.ToInt64(magentaSpits) * multiplier;
    long yellow = Convert.ToInt64(yellowSpits) * multiplier;
    long maxSpits = GetMaxSpits(id, brand.Value, inkType);

    return new InkCartridgeState(brand.Value, inkType, maxSpits, cyan, magenta, yellow) { CartridgeId = id };
  }

  /// <summary>
  /// Set only through the initializer, as FromStatusValues does; the constructor leaves it at its
  /// default.
  /// </summary>
  public LogicalCartridgeID CartridgeId { get; init; }

  public PenModels Brand { get; }

  public InkJetType InkType { get; }

  public long MaxSpits { get; }

  public long CyanSpitsUsed { get; }

  public long MagentaSpitsUsed { get; }

  public long YellowSpitsUsed { get; }

  public InkStates GetInkState()
  {
    var percent = CartridgePercentRemaining();
    // Works on fractions, not percents: 0.10 remaining is InkLow, 0.16 is Normal, and 0 or below
    // is InkEmpty.
    return percent switch
    {
      <= 0 => InkStates.InkEmpty,
      <= 1 * 0.15 => InkStates.InkLow,
      _ => InkStates.Normal
    };
  }

  public double CartridgePercentRemaining() => PercentRemaining(MaxSpitsUsed());

  public double CyanPercentRemaining() => PercentRemaining(CyanSpitsUsed);

  public CmykValues GetSpitsUsed() => new(CyanSpitsUsed, MagentaSpitsUsed, YellowSpitsUsed);

  public double MagentaPercentRemaining() => PercentRemaining(MagentaSpitsUsed);

  public long MaxSpitsUsed() => Math.Max(CyanSpitsUsed, Math.Max(MagentaSpitsUsed, YellowSpitsUsed));

  public double YellowPercentRemaining() => PercentRemaining(YellowSpitsUsed);

  private static long GetMaxSpits(LogicalCartridgeID cartridgeId, PenModels brand, InkJetType ink)
  {
    // The integer division comes first, so a capacity of 3,300,000,000 becomes 194,117,647 after
    // dividing by 17, then 2,717,647,058 after multiplying by 14.
    Func<long, long> modifyForCartridgeType = cartridgeId switch
    {
      LogicalCartridgeID.KaoJunoColor => v => v / 17 * 14,
      _ => v => v
    };

    long rawMax = brand switch
    {
      PenModels.Rushmore => 463_000_000L,
      PenModels.Lotus => 1_444_000_000L,
      PenModels.DXL => 2_455_000_000L,
      PenModels.Juno => JunoMaxSpits(ink),
      _ => throw new ArgumentOutOfRangeException(nameof(brand))
    };

    return modifyForCartridgeType(rawMax);
  }

  private static long JunoMaxSpits(InkJetType ink) => ink switch
  {
    InkJetType.Dye => 3_300_000_000,
    InkJetType.Pigment => 3_000_000_000,
    InkJetType.Edible => 2_700_000_000,
    _ => throw new ArgumentOutOfRangeException(nameof(ink))
  };

  /// <summary>
  /// Only 90% of MaxSpits counts as usable. With a max of 1,000,000 and 450,000 used, (900,000 -
  /// 450,000) / 900,000 = 0.5, and usage past 900,000 gives a negative result.
  /// </summary>
  private double PercentRemaining(long spits) => ((MaxSpits * 0.9) - spits) / (double)(MaxSpits * 0.9);

  private long SpitsRemaining(long spits) => MaxSpits - spits;
}
