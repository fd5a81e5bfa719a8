/*
 * Reports the cutter margin used in continuous feed as a byte.
 */
namespace Torlafen.Print.Connection.Status
{
	internal interface IContinuousFeedStatus
	{
		byte CutterMargin { get; }
	}
}
