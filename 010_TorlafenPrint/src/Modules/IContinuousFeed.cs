namespace Torlafen.Print.Modules
{
    public interface IContinuousFeed
    {
        IPrinterProperty<Units.LengthResolution<byte, Units.Count300>> StripSize { get; }
    }
}
