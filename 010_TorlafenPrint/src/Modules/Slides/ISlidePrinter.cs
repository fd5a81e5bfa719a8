
/*
 * Adds slide settings to a ribbon printer.
 */
namespace Torlafen.Print.Modules.Slides
{
    public interface ISlidePrinter : Ribbon.IRibbonPrinter
    {
        ISlideProperties Settings { get; }
    }
}
