/*
 * Reports alignment offsets: user-adjustable ones as signed bytes and factory ones as unsigned
 * 16-bit values.
 */
namespace Torlafen.Print.Modules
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
		sbyte TOFOffset { get; }
	}
}
