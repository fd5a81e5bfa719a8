/*
 * Reports whether loop creation is enabled, the setting that ILoopUnwinderCommands changes.
 */
namespace Torlafen.Print.Modules
{
	internal interface ILoopUnwinderStatus
	{
		bool EnableLoopCreation { get; }
	}
}
