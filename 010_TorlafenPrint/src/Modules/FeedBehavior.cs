/*
 * The style for the first feed, either feeding one stock length or cutting the first label,
 * exposed as a printer property.
 */
namespace Torlafen.Print.Modules
{
    public enum FirstTimeFeedStyle
    {
        FeedStockLength,
        CutFirstLabel
    }

    public interface IFeedBehaviorSettings
    {
        IPrinterProperty<FirstTimeFeedStyle> FeedBehavior { get; }
    }
}
