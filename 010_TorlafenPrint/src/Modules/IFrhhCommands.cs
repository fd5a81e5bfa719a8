using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Common.Logging;
using UnitsNet;

namespace Torlafen.Print.Modules
{
	/// <summary>
	/// Provides access to the Vertical and Horizontal 'Force Reduced Hold Down Force' adjustments.
	/// </summary>
	/// <remarks>
	/// Not to be confused with FRHH. The naming is a bit different to avoid collisions.
	/// </remarks>
	internal interface IFrhhCommands
	{
		IPrinterCommand SetHorizontalFrhhCommand(int value);
		IPrinterCommand SetVerticalFrhhCommand(int value);
	}
}
