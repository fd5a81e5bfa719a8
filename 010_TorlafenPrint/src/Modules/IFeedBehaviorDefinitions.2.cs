using Torlafen.Print.Connection;

namespace Torlafen.Print.Modules
{
	internal interface IFeedBehaviorDefinitions
	{
		bool EnableOldStyleFeed { get; }

		IPrinterCommand SetOldStyleFeedEnabled(bool enabled);
	}
}
