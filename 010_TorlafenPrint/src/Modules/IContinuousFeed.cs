/*
 * Exposes the strip size as a byte length property at Count300 resolution.
 */
namespace Torlafen.Print.Modules
{
    public interface IContinuousFeed
    {
        IPrinterProperty<LengthResolution<byte, Count300>> StripSize { get; }
    }
}
