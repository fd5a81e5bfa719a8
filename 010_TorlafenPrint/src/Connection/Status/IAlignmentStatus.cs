/*
 * Alignment values read back from the printer. User offsets are sbyte and Factory values are
 * ushort, while the IAlignmentCommands setters take int.
 */
namespace Torlafen.Print.Connection.Status
{
    internal interface IAlignmentStatus
    {
        sbyte CutterOffset { get; }
        ushort FactoryCutterOffset { get; }
        ushort FactoryHorzOffset { get; }
        ushort FactoryPresentOffset { get; }
        ushort FactoryTOFOffset { get; }
        sbyte HorzOffset { get; }
        sbyte PresentOffset { get; }
        bool ScanEnabled { get; }
        int ScanSkipCount { get; }
        sbyte TOFOffset { get; }
    }
}
