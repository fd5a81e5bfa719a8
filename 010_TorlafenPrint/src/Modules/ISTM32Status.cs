/*
 * Reports the STM32 version as an unsigned 16-bit number.
 */
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Utils.Status;

namespace Torlafen.Print.Modules
{
	internal interface ISTM32Status
	{
		ushort STM32Version { get; }
	}
}
