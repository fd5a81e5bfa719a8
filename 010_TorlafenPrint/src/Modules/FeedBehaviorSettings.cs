/*
 * Exposes the first-time feed style as a printer property backed by an old-style-feed flag in the
 * status, via the feed-behavior contract. A fake variant returns a FakePrinterProperty with no
 * contract behind it.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Mock;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Modules
{
    public class FakeFeedBehaviorSettings : IFeedBehaviorSettings
    {

        /// <summary>
        /// Created once per instance, unlike the real module, which builds a new property on every
        /// access.
        /// </summary>
        public IPrinterProperty<FirstTimeFeedStyle> FeedBehavior { get; } = new FakePrinterProperty<FirstTimeFeedStyle>();
    }

    public class FeedBehaviorSettings<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, IFeedBehaviorSettings
        where TStatus : struct
        where TCommand : IPrinterCommand
    {
        public FeedBehaviorSettings(IFeedBehaviorDefinitions<TStatus, TCommand> definitions, IManagedInterface<TStatus, TCommand> printer, ITrace trace)
            : base(printer, trace)
        {
            Contract = definitions;
        }

        /// <summary>
        /// A new FlagProperty is built on every access. Reading maps a true flag to enum value 1
        /// and false to 0. Writing sets the flag only for CutFirstLabel, so any other style clears
        /// it.
        /// </summary>
        public IPrinterProperty<FirstTimeFeedStyle> FeedBehavior =>
            new FlagProperty<TStatus, TCommand, FirstTimeFeedStyle>(
                "Feed Behavior",
                Printer,
                status => (FirstTimeFeedStyle)(Contract.GetEnableOldStyleFeed(status) ? 1 : 0),
                (status, value) => Contract.SetOldStyleFeedEnabled(status, value == FirstTimeFeedStyle.CutFirstLabel),
                Trace);

        private IFeedBehaviorDefinitions<TStatus, TCommand> Contract { get; }
    }
}
