/*
 * Supplies alignment offsets as independent in-memory properties. The four factory offsets are
 * ushort counts at Count1200 resolution, starting at 1000. The four user offsets are sbyte counts
 * at Count300 resolution, starting at 0.
 */
namespace Torlafen.Print.Mock;

using Torlafen.Print.Modules;

public class FakeAlignment : IAlignment
{
    public IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryCutterOffset { get; } = new FakePrinterProperty<LengthResolution<ushort, Count1200>>(new LengthResolution<ushort, Count1200>(1000));

    public IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryHorizontalOffset { get; } = new FakePrinterProperty<LengthResolution<ushort, Count1200>>(new LengthResolution<ushort, Count1200>(1000));

    public IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryPresentOffset { get; } = new FakePrinterProperty<LengthResolution<ushort, Count1200>>(new LengthResolution<ushort, Count1200>(1000));

    public IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryTopOfFormOffset { get; } = new FakePrinterProperty<LengthResolution<ushort, Count1200>>(new LengthResolution<ushort, Count1200>(1000));

    /// <summary>
    /// User offsets are sbyte, so they can be negative and range from -128 to 127 counts, while the
    /// unsigned factory offsets cannot go below 0. Each property is its own instance, so setting
    /// one leaves the others unchanged.
    /// </summary>
    public IPrinterProperty<LengthResolution<sbyte, Count300>> UserCutterOffset { get; } = new FakePrinterProperty<LengthResolution<sbyte, Count300>>(new LengthResolution<sbyte, Count300>(0));

    public IPrinterProperty<LengthResolution<sbyte, Count300>> UserHorizontalOffset { get; } = new FakePrinterProperty<LengthResolution<sbyte, Count300>>(new LengthResolution<sbyte, Count300>(0));

    public IPrinterProperty<LengthResolution<sbyte, Count300>> UserPresentOffset { get; } = new FakePrinterProperty<LengthResolution<sbyte, Count300>>(new LengthResolution<sbyte, Count300>(0));

    public IPrinterProperty<LengthResolution<sbyte, Count300>> UserTopOfFormOffset { get; } = new FakePrinterProperty<LengthResolution<sbyte, Count300>>(new LengthResolution<sbyte, Count300>(0));
}
