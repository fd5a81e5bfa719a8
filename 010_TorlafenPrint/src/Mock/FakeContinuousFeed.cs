/*
 * Supplies one in-memory StripSize property, a byte at Count300 resolution that starts at 30.
 */
namespace Torlafen.Print.Mock;
using Torlafen.Print.Modules;

public class FakeContinuousFeed : IContinuousFeed
{
    public IPrinterProperty<LengthResolution<byte, Count300>> StripSize { get; } = new FakePrinterProperty<LengthResolution<byte, Count300>>(new LengthResolution<byte, Count300>(30));
}
