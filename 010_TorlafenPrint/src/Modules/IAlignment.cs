namespace Torlafen.Print.Modules
{
    public interface IAlignment
    {
        IPrinterProperty<Units.LengthResolution<ushort, Units.Count1200>> FactoryCutterOffset { get; }
        IPrinterProperty<Units.LengthResolution<ushort, Units.Count1200>> FactoryHorizontalOffset { get; }
        IPrinterProperty<Units.LengthResolution<ushort, Units.Count1200>> FactoryPresentOffset { get; }
        IPrinterProperty<Units.LengthResolution<ushort, Units.Count1200>> FactoryTopOfFormOffset { get; }
        IPrinterProperty<Units.LengthResolution<sbyte, Units.Count300>> UserCutterOffset { get; }
        IPrinterProperty<Units.LengthResolution<sbyte, Units.Count300>> UserHorizontalOffset { get; }
        IPrinterProperty<Units.LengthResolution<sbyte, Units.Count300>> UserPresentOffset { get; }
        IPrinterProperty<Units.LengthResolution<sbyte, Units.Count300>> UserTopOfFormOffset { get; }
    }
}
