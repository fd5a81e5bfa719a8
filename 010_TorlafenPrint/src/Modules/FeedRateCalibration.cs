/*
 * Exposes horizontal and vertical FRHH calibration as signed-byte printer properties. Each reads
 * its value from the status through the contract and writes by sending the contract's matching set
 * command. CreateProperty is called again on every property access.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Modules
{
    public class FeedRateCalibration<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, IFeedRateCalibration
        where TStatus : struct
        where TCommand : IPrinterCommand
    {
        public FeedRateCalibration(IFrhhContract<TStatus, TCommand> status, IManagedInterface<TStatus, TCommand> printer, ITrace trace)
            : base(printer, trace)
        {
            Contract = status;
        }

        private IFrhhContract<TStatus, TCommand> Contract { get; }

        /// <summary>
        /// The sbyte type limits the value to -128 through 127, so negative values can be read and
        /// written.
        /// </summary>
        public IPrinterProperty<sbyte> Horizontal => CreateProperty(
                                        "FRHH Horizontal",
                                        status => Contract.FrhhHorizontal(status),
                                        value => Contract.SetHorizontalFrhhCommand(value));

        public IPrinterProperty<sbyte> Vertical => CreateProperty(
                                        "FRHH Vertical",
                                        status => Contract.FrhhVertical(status),
                                        value => Contract.SetVerticalFrhhCommand(value));
    }
}
