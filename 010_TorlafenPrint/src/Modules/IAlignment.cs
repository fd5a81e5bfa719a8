/*
 * Groups the label alignment offsets as printer properties. Factory values are unsigned 16-bit
 * lengths at Count1200 resolution, and user values are signed bytes at Count300 resolution.
 */
namespace Torlafen.Print.Modules
{
    public interface IAlignment
    {
        IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryCutterOffset { get; }
        IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryHorizontalOffset { get; }
        IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryPresentOffset { get; }
        IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryTopOfFormOffset { get; }
        /// <summary>
        /// Because user offsets are sbyte, they range from -128 to 127 and can shift a position in
        /// either direction.
        /// </summary>
        IPrinterProperty<LengthResolution<sbyte, Count300>> UserCutterOffset { get; }
        IPrinterProperty<LengthResolution<sbyte, Count300>> UserHorizontalOffset { get; }
        IPrinterProperty<LengthResolution<sbyte, Count300>> UserPresentOffset { get; }
        IPrinterProperty<LengthResolution<sbyte, Count300>> UserTopOfFormOffset { get; }
    }
}
