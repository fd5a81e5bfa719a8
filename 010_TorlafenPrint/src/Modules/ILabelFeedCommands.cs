/*
 * Declares the builder for the command that selects the top-of-form sensor mode.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;

namespace Torlafen.Print.Modules
{
	internal interface ILabelFeedCommands
	{
		IPrinterCommand TopOfFormCommand(TopOfFormSensorMode mode);
	}
}
