/*
 * Supplies status objects for ink cartridges, label feed and print statistics that hold values in
 * memory with no device behind them. The cartridge and label-feed types expose settable
 * properties, several with preset defaults, while the statistics type returns constants. Nothing
 * here sends or parses printer commands.
 */
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Modules;
using System;
using System.Diagnostics.CodeAnalysis;

[assembly: SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Logically these are compiler nested classes and need not be reused anywhere else.")]

namespace Torlafen.Print
{
  public class MockInkJetStatus : ICartridgeStatus
  {
    /// <summary>
    /// One generator is shared by all instances, so each new object draws its next value from the
    /// same sequence.
    /// </summary>
    private static readonly Random rnd = new Random();
    public MockInkJetStatus()
    {
      // Next excludes its upper bound, so the result runs from 2000 × 100000 = 200,000,000 to 3499
      // × 100000 = 349,900,000.
      SpitsUsed = (ulong)rnd.Next(2000, 3500) * 100000;
    }

    public bool AlignmentNeededSet { get; set; }

    public bool IsIdle { get; set; }

    public bool CanChangeCartridge { get; set; }

    public bool HasCartridge { get; set; }

    public int PagesBetweenMaintenanceWipes { get; set; }

    public ushort PenCapTimeout { get; set; }

    public int SecondsBetweenMaintenanceSpits { get; set; }

    public ulong SpitsUsed { get; set; }

    public bool SuppressAlignmentNeeded { get; set; }

    /// <summary>
    /// Only the flag is recorded, and no command bytes are built.
    /// </summary>
    public byte[] SetSuppressAlignmentCommand(bool shouldSuppress)
    {
      SuppressAlignmentNeeded = shouldSuppress;
      return null;
    }
  }

  internal class MockLabelFeedStatus : ILabelFeedStatus
  {
    public byte AASensorCalibration { get; set; }

    public byte AASensorValue { get; set; }

    public byte PaperOutCalibration { get; set; } = 12;

    public byte PaperOutSensorValue { get; set; }

    public byte PresentCount { get; set; } = 5;

    public byte PresentTimer { get; set; }

    public StockPresentMode PresentMode { get; set; } = StockPresentMode.PresentAfterNoActivity;

    public byte TOFSensorCalibration { get; set; }

    public TopOfFormSensorMode TOFSensorMode { get; set; } = TopOfFormSensorMode.ThroughMode;

    public bool IsCutterModel { get; set; } = true;
  }

  public class MockStatisticStatus : IStatisticStatus
  {
    public ulong CyanSpitsUsed => 35000000;

    public ulong MagentaSpitsUsed => 45000000;

    public uint TotalPrints => 550;

    public ulong YellowSpitsUsed => 55000000;
  }
}
