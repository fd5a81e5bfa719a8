/*
 * Turns a device's raw firmware error list into StandardError entries, each tagged with an
 * ErrorTypes category, applying coercions that depend on the device's capabilities.
 * DoStandardCoersions first wraps every source error as FirmwareError. It then runs each adjuster
 * whose capability interface or model check the device passes, in a fixed order, and all of them
 * change one shared list. Adjusters add generated errors or warnings, drop an error made redundant
 * by another, or swap one error for a clearer one. Later adjusters test for entries that earlier
 * ones added or removed, so the call order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Modules
{
    /// <summary>
    /// Record value equality covers both members, which is what lets StandardRemove find an entry
    /// by building a new FirmwareError instance.
    /// </summary>
    public record StandardError(PrinterError SourceError, ErrorTypes ErrorType);

    public static class StandardErrorExtensions
    {
        /// <summary>
        /// Normalizes errors across device types.
        /// </summary>
        /// <param name="sourceErrors">Aggregate Errors.</param>
        /// <param name="device">Current Device.</param>
        /// <returns>THe potentially modified list with duplicate behavior addressed.</returns>
        public static IEnumerable<StandardError> DoStandardCoersions(this IEnumerable<PrinterError> sourceErrors, IDevice device)
        {
            // The state is read once for the offline check; AdjustCoverOpenWarning reads
            // device.CurrentState again on its own.
            var systemState = device.CurrentState;

            // An offline or powering-up device yields an empty result whatever sourceErrors holds,
            // so no adjuster runs.
            if (systemState == SystemStatus.Offline || systemState == SystemStatus.PowerUpCycle)
            {
                // Every error has some coercion regarding either missing coercion information or incorrect information from an
                // offline device.
                return Enumerable.Empty<StandardError>();
            }

            // Note: We cannot make this readonly because the coercion logic depends on executing these and changing the contents.
            List<StandardError> tempList = sourceErrors.Select(s => new StandardError(s, ErrorTypes.FirmwareError)).ToList();

            // AdjustCartridgeState must run before AddAlignmentError, because on an IIP60Printer a
            // MissingCartridge entry it generates suppresses the alignment warning.
            if (device is IHavePrintHead cartPrinter)
            {
                AdjustCartridgeState(cartPrinter, tempList);
                AddAlignmentError(cartPrinter, tempList);
            }

            if (device is IHaveInkCartridge inkPrinter)
            {
                AdjustInkLow(inkPrinter, tempList);
            }

            if (device is IHaveInkBottleCartridge inkBotPrinter)
            {
                AdjustInkLowAndEmpty(inkBotPrinter, tempList);
            }

            // AddPaperOutAlternatives acts only when PaperOut is absent and AdjustPaperOut only
            // when it is present, so on a device with both capabilities at most one of them
            // changes the list.
            if (device is IHaveStockFeed stockPrinter)
            {
                AddPaperOutAlternatives(stockPrinter, tempList);
            }

            if (device is IHavePaperChip paperChipPrinter)
            {
                AdjustPaperOut(paperChipPrinter, tempList);
            }

            // This is a model check rather than a capability check, so only these two models get
            // the cover-open reclassification.
            if (device.IsPrinterOfType<ILX600Printer>() || device.IsPrinterOfType<ILX610Printer>())
            {
                AdjustCoverOpenWarning(device, tempList);
            }

            if (device is IEddiePrinter eddiePrinter)
            {
                AddOldCartridgeError(eddiePrinter, tempList);
                AddEddieValuesOutOfRange(eddiePrinter, tempList);
            }

            // The interlock error is dropped only if CoverIsOpen is still in the list at this
            // point.
            if (device is ICatalystPrinter catalystPrinter)
            {
                AdjustVoltageInterlock(tempList);
                AddEncoderFenceWarning(tempList, catalystPrinter);
            }

            // Runs for every device that got past the offline check, after all model-specific
            // steps.
            AdjustCarrierStall(tempList);

            return tempList;
        }

        /// <summary>
        /// Gets all errors already standardized.
        /// </summary>
        /// <param name="printer">printer to inspect.</param>
        /// <returns>Effective list of errors.</returns>
        public static IEnumerable<StandardError> GetCoercedErrors(this ITorlafenPrinter printer) => printer.DeviceErrors.GetAggregateErrors<PrinterError>().DoStandardCoersions(printer);

        /// <summary>
        /// Source contains the target.
        /// </summary>
        /// <param name="source">The source of inspection.</param>
        /// <param name="error">The value to check for.</param>
        /// <returns>Whether the value was found.</returns>
        public static bool StandardContains(this IEnumerable<StandardError> source, PrinterError error) => source.Select(s => s.SourceError).Contains(error);

        /// <summary>
        /// Remove the errors coerced equivalent to the error.
        /// </summary>
        /// <param name="source">The set to remove from.</param>
        /// <param name="error">The error to remove.</param>
        /// <returns>Whether it was removed.</returns>
        public static bool StandardRemove(this IList<StandardError> source, PrinterError error) => source.Remove(new StandardError(error, ErrorTypes.FirmwareError));

        /// <summary>
        /// Adds an AlignmentNeeded warning when the print head needs alignment, except on an
        /// IIP60Printer whose list already holds MissingCartridge. Example: an IIP60 with no
        /// cartridge and IsAlignmentNeeded true ends up with only MissingCartridge.
        /// </summary>
        private static void AddAlignmentError(IHavePrintHead printer, IList<StandardError> tempList)
        {
            var hasMissingCart = printer is IIP60Printer && tempList.StandardContains(PrinterError.MissingCartridge);

            if (printer.PrintHead.IsAlignmentNeeded && !hasMissingCart)
            {
                tempList.Add(new StandardError(PrinterError.AlignmentNeeded, ErrorTypes.Warning));
            }
        }

        /// <summary>
        /// Adds FactoryValuesOutOfRange when either factory top-of-cookie offset collection is
        /// empty; if both hold values, nothing is added, whatever those values are.
        /// </summary>
        private static void AddEddieValuesOutOfRange(IEddiePrinter eddie, List<StandardError> tempList)
        {
            if (eddie.EddieSettings.FactoryTopOfCookieOffset.Value.Count is 0 || eddie.EddieSettings.FactoryTopOfCookieHorizontalOffset.Value.Count is 0)
            {
                tempList.Add(new StandardError(PrinterError.FactoryValuesOutOfRange, ErrorTypes.GeneratedError));
            }
        }

        /// <summary>
        /// Tests bit 0x20 of the cached PrintQualityWarnings. For example, 0x24 has the bit set and
        /// adds EncoderFenceDirty, while 0x04 adds nothing.
        /// </summary>
        private static void AddEncoderFenceWarning(IList<StandardError> tempList, ICatalystPrinter catalyst)
        {
            if ((catalyst.DeviceInterface.GetCachedStatus().PrintQualityWarnings & 0x20) != 0)
            {
                tempList.Add(new StandardError(PrinterError.EncoderFenceDirty, ErrorTypes.GeneratedError));
            }
        }

        /// <summary>
        /// A null shelf life adds nothing; expiry is judged against the static DateTimeProvider.Now
        /// settable on this class.
        /// </summary>
        private static void AddOldCartridgeError(IEddiePrinter eddie, IList<StandardError> tempList)
        {
            DateWithExpiration cartShelfLife = eddie.EddieSettings.CartridgeShelfLife;

            if (cartShelfLife is not null && cartShelfLife.IsExpiredAt(DateTimeProvider.Now))
            {
                tempList.Add(new StandardError(PrinterError.OldEdibleCartridge, ErrorTypes.Warning));
            }
        }

        /// <summary>
        /// When a carrier stall and a servo error are both reported, only CarrierStall is kept.
        /// </summary>
        private static void AdjustCarrierStall(IList<StandardError> tempList)
        {
            if (tempList.StandardContains(PrinterError.CarrierStall) && tempList.StandardContains(PrinterError.CarrierServoError))
            {
                tempList.StandardRemove(PrinterError.CarrierServoError);
            }
        }

        /// <summary>
        /// A Missing cartridge with PenTypeError or PenDataError becomes InvalidCartridge and both
        /// pen errors are removed; without either, it becomes MissingCartridge. Invalid always adds
        /// InvalidCartridge and leaves pen errors in place, and other install states change
        /// nothing.
        /// </summary>
        private static void AdjustCartridgeState(IHavePrintHead printer, IList<StandardError> tempList)
        {
            switch (printer.PrintHead.CartridgeInstallState)
            {
                case CartridgeInstallStates.Missing:
                    if (tempList.StandardContains(PrinterError.PenTypeError) || tempList.StandardContains(PrinterError.PenDataError))
                    {
                        tempList.Add(new StandardError(PrinterError.InvalidCartridge, ErrorTypes.GeneratedError));
                        // Each call removes the first matching FirmwareError entry. Removing an
                        // absent one just returns false, so both calls are harmless whichever pen
                        // error was present.
                        tempList.StandardRemove(PrinterError.PenTypeError);
                        tempList.StandardRemove(PrinterError.PenDataError);
                    }
                    else
                    {
                        tempList.Add(new StandardError(PrinterError.MissingCartridge, ErrorTypes.GeneratedError));
                    }

                    break;
                case CartridgeInstallStates.Invalid:
                    tempList.Add(new StandardError(PrinterError.InvalidCartridge, ErrorTypes.GeneratedError));
                    break;
            }
        }

        /// <summary>
        /// A device in CoverOpen state with no CoverIsOpen error gets a CoverOpenWarning.
        /// Otherwise, a reported CoverIsOpen error is downgraded to CoverOpenWarning, unless jobs
        /// are queued or the device is preparing, printing or cutting; in those cases the error is
        /// kept as is.
        /// </summary>
        private static void AdjustCoverOpenWarning(IDevice device, IList<StandardError> tempList)
        {
            if (device.CurrentState == SystemStatus.CoverOpen && !tempList.StandardContains(PrinterError.CoverIsOpen))
            {
                tempList.Add(new StandardError(PrinterError.CoverOpenWarning, ErrorTypes.Warning));
            }
            else if (tempList.StandardContains(PrinterError.CoverIsOpen))
            {
                /*
                 * During printing the cover would come open, it stays open during printing and auto cutting.
                 * It is because cutting is always performed with an opened cover.
                */
                if (device is ITorlafenPrinter torlafenPrinter && torlafenPrinter.IsJobsInQueue())
                {
                    return;
                }

                // A state in this set means the open cover is expected, so the method returns
                // early. Example: CoverIsOpen while Cutting stays an error, while in any state
                // outside the set it is replaced by the warning.
                var validStates = new[] { SystemStatus.PreparingPrint, SystemStatus.Printing, SystemStatus.Cutting };
                var isInvalidState = validStates.Contains(device.CurrentState);

                if (isInvalidState)
                {
                    return;
                }

                tempList.StandardRemove(PrinterError.CoverIsOpen);
                tempList.Add(new StandardError(PrinterError.CoverOpenWarning, ErrorTypes.Warning));
            }
        }

        /// <summary>
        /// Adds a display warning only when the cartridge reports low or empty ink and the list
        /// lacks the matching InkLow or InkEmpty error, so the condition never shows twice. Other
        /// ink states add nothing.
        /// </summary>
        private static void AdjustInkLow(IHaveInkCartridge printer, IList<StandardError> tempList)
        {
            switch (printer.CartridgeInfo.InkState)
            {
                case InkStates.InkLow:
                    if (!tempList.StandardContains(PrinterError.InkLow))
                    {
                        tempList.Add(new StandardError(PrinterError.DisplayInkLow, ErrorTypes.Warning));
                    }

                    break;
                case InkStates.InkEmpty:
                    if (!tempList.StandardContains(PrinterError.InkEmpty))
                    {
                        tempList.Add(new StandardError(PrinterError.DisplayInkEmpty, ErrorTypes.Warning));
                    }

                    break;
            }
        }

        /// <summary>
        /// Acts only when TankEmpty is reported. If any bottle is absent, TankEmpty is replaced by
        /// TankMissing, and in every case a TankLow entry is dropped so only the stronger condition
        /// remains.
        /// </summary>
        private static void AdjustInkLowAndEmpty(IHaveInkBottleCartridge printer, IList<StandardError> tempList)
        {
            if (!tempList.StandardContains(PrinterError.TankEmpty))
            {
                return;
            }

            if (!printer.CartridgeAndBottleInfo.IsEveryBottlePresent)
            {
                tempList.StandardRemove(PrinterError.TankEmpty);
                tempList.Add(new StandardError(PrinterError.TankMissing, ErrorTypes.GeneratedError));
            }

            if (tempList.StandardContains(PrinterError.TankLow))
            {
                tempList.StandardRemove(PrinterError.TankLow);
            }
        }

        /// <summary>
        /// Replaces PaperOut with ReplaceChippedRoll when a chipped roll is installed with under 5
        /// inches of media left. For example, 3 inches gives ReplaceChippedRoll, while 5 or more
        /// inches, or no roll, keeps PaperOut.
        /// </summary>
        private static void AdjustPaperOut(IHavePaperChip paperChipPrinter, IList<StandardError> tempList)
        {
            if (!tempList.StandardContains(PrinterError.PaperOut))
            {
                return;
            }

            if (paperChipPrinter.PaperChip.IsRollInstalled && paperChipPrinter.PaperChip.MediaInchesRemaining.Length < UnitsNet.Length.FromInches(5))
            {
                tempList.StandardRemove(PrinterError.PaperOut);
                tempList.Add(new StandardError(PrinterError.ReplaceChippedRoll, ErrorTypes.GeneratedError));
            }
        }

        /// <summary>
        /// When PaperOut is absent, an IIP60Printer without a chipped roll gets MissingPaperRoll.
        /// Otherwise a printer whose stock feed reports no paper gets a FeedPaper warning, and the
        /// two never both appear.
        /// </summary>
        private static void AddPaperOutAlternatives(IHaveStockFeed printer, IList<StandardError> tempList)
        {
            if (tempList.StandardContains(PrinterError.PaperOut))
            {
                return;
            }

            // The property pattern is false for any printer that is not an IIP60Printer, so those
            // fall through to the stock-feed check.
            var missingChippedRoll = printer is IIP60Printer { PaperChip.IsRollInstalled: false };

            if (missingChippedRoll)
            {
                tempList.Add(new StandardError(PrinterError.MissingPaperRoll, ErrorTypes.GeneratedError));
            }
            else if (!printer.StockFeed.IsPaperInstalled)
            {
                tempList.Add(new StandardError(PrinterError.FeedPaper, ErrorTypes.Warning));
            }
        }

        /// <summary>
        /// When an open cover and the laser voltage or interlock error are both present, only
        /// CoverIsOpen is kept.
        /// </summary>
        private static void AdjustVoltageInterlock(IList<StandardError> tempList)
        {
            if (tempList.StandardContains(PrinterError.CoverIsOpen) && tempList.StandardContains(PrinterError.LaserVoltageOrInterlockOpen))
            {
                tempList.StandardRemove(PrinterError.LaserVoltageOrInterlockOpen);
            }
        }

        /// <summary>
        /// Static and shared by every caller in the process; replacing it changes the clock that
        /// AddOldCartridgeError uses everywhere.
        /// </summary>
        public static IDateTimeProvider DateTimeProvider { get; set; } = new DateTimeProvider();
    }
}
