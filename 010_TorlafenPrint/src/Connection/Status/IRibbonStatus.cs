/*
 * Internal read-only view of ribbon state: print heat and burn adjustment values, panel count,
 * serial string and ribbon model. Unlike the status contracts it takes no status argument and
 * exposes properties.
 */
using Torlafen.Print.Modules.Ribbon;

namespace Torlafen.Print.Connection.Status
{
    internal interface IRibbonStatus
    {
        int OverallBlackPrintHeat { get; }
        int OverallColorPrintHeat { get; }
        int RibbonBurnAdjustColor2 { get; }
        int RibbonBurnAdjustMono2 { get; }
        int RibbonPanels { get; }
        string RibbonSerial { get; }
        RibbonModels RibbonType { get; }
    }
}
