/*
 * Horizontal and vertical feed-rate adjustments as signed-byte printer properties.
 */
namespace Torlafen.Print.Modules
{
    public interface IFeedRateCalibration
    {
        IPrinterProperty<sbyte> Horizontal { get; }
        IPrinterProperty<sbyte> Vertical { get; }
    }
}
