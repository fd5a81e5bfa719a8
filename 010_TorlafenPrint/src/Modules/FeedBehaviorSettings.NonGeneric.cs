/*
 * Presents the printer's first-feed setting as a FirstTimeFeedStyle. The current value comes from
 * the definitions object, and a change is turned into a command that the printer sends.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Printers;
using Torlafen.Print.Utilities;
using System;
using System.Threading.Tasks;

namespace Torlafen.Print.Modules
{
    public class FeedBehaviorSettings : IFeedBehaviorSettings
    {
        internal FeedBehaviorSettings(IFeedBehaviorDefinitions definitions, TorlafenPrinter printer)
        {
            Settings = definitions;
            Printer = printer;
        }

        /// <summary>
        /// The boolean maps to enum value 1 when old-style feed is enabled and 0 otherwise.
        /// </summary>
        public FirstTimeFeedStyle FeedBehavior => (FirstTimeFeedStyle)(Settings.EnableOldStyleFeed ? 1 : 0);

        private TorlafenPrinter Printer { get; }

        private IFeedBehaviorDefinitions Settings { get; }

        public async Task<bool> SetFeedBehaviorAsync(FirstTimeFeedStyle style)
        {
            // Only CutFirstLabel enables old-style feed; every other style sends a command that
            // disables it.
            var command = Settings.SetOldStyleFeedEnabled(style == FirstTimeFeedStyle.CutFirstLabel);
            var success = await Printer.SendCommandAsync(command).ConfigureAwait(false);
            return success;
        }
    }
}
