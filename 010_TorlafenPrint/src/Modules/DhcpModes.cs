/*
 * IP addressing modes. FlashPageDataBlock stores them as byte 0 for Disabled, 1 for StaticIp and 2
 * for DynamicIp.
 */
namespace Torlafen.Print.Modules
{
	public enum DhcpModes
	{
		Disabled,
		DynamicIp,
		StaticIp
	}
}
