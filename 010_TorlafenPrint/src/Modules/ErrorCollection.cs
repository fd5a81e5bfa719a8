using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Print.Modules
{
    public class ErrorCollection<TFlags> : IErrorCollection
        where TFlags : struct, Enum
    {
        public ErrorCollection(ITorlafenPrinter printer)
        {
            Printer = printer;
        }

        public bool HasFirmwareErrors { get; private set; }

        public IDateTimeProvider DateTimeProvider { get; set; } = new DateTimeProvider();

        private IList<PrinterError> ErrorList { get; set; } = new List<PrinterError>();

        private ITorlafenPrinter Printer { get; }

        public IEnumerator<PrinterError> GetEnumerator() => ErrorList.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => ErrorList.GetEnumerator();

        public void Update(TFlags setFlags, TFlags noneFlag)
        {
            if (Printer.CurrentState == SystemStatus.Offline)
            {
                ErrorList.Clear();
                return;
            }

            //TDK-12596 Catalyst has error flags set while powering up. Skip.
            if (Printer.CurrentState == SystemStatus.PowerUpCycle)
            {
                return;
            }

            var tempList = ErrorHelper.CastErrors<TFlags>(setFlags, noneFlag);
            HasFirmwareErrors = tempList.Any();

            if (Printer is IHavePrintHead withHead)
            {
                AdjustCartridgeState(withHead, tempList);
                AddAlignmentError(withHead, tempList);
            }

            if (Printer is IHaveInkCartridge withCartridge)
            {
                AdjustInkLow(withCartridge, tempList);
            }

            if (Printer is IHaveInkBottleCartridge bottleCart)
            {
                AdjustInkLowAndEmpty(bottleCart, tempList);
            }

            if (Printer is IHaveStockFeed withStockFeed)
            {
                AdjustPaperOut(withStockFeed, tempList);
            }

            if (Printer.IsPrinterOfType<ILX600Printer>() || Printer.IsPrinterOfType<ILX610Printer>())
            {
                AdjustCoverOpenWarning(tempList);
            }

            if (Printer is IEddiePrinter eddie)
            {
                AddOldCartridgeError(eddie, tempList);
            }

            if (Printer is ICatalystPrinter catalyst)
            {
                AdjustVoltageInterlock(tempList);
                AddEncoderFenceWarning(tempList, catalyst);
            }

            AdjustCarrierStall(tempList);

            ErrorList = tempList;
        }

        private static void AddEncoderFenceWarning(IList<PrinterError> tempList, ICatalystPrinter catalyst)
        {
            if ((catalyst.DeviceInterface.GetCachedStatus().PrintQualityWarnings & 0x20) != 0)
            {
                tempList.Add(PrinterError.EncoderFenceDirty);
            }
        }

        private void AdjustVoltageInterlock(IList<PrinterError> tempList)
        {
            // If the cover is open, just display that that's the issue
            if (tempList.Contains(PrinterError.CoverIsOpen) && tempList.Contains(PrinterError.LaserVoltageOrInterlockOpen))
            {
                tempList.Remove(PrinterError.LaserVoltageOrInterlockOpen);
            }
        }

        private void AdjustInkLowAndEmpty(IHaveInkBottleCartridge printer, IList<PrinterError> tempList)
        {
            if (!tempList.Contains(PrinterError.TankEmpty))
            {
                return; // No need to check other errors
            }

            if (!printer.CartridgeAndBottleInfo.IsEveryBottlePresent)
            {
                tempList.Remove(PrinterError.TankEmpty);
                tempList.Add(PrinterError.TankMissing);
            }
            if (tempList.Contains(PrinterError.TankLow)) //TDK-13981
            {
                tempList.Remove(PrinterError.TankLow);
            }
        }

        private void AddAlignmentError(IHavePrintHead printer, IList<PrinterError> tempList)
        {
            var missingCartridgeError = printer is IIP60Printer && tempList.Contains(PrinterError.MissingCartridge);
            if (printer.PrintHead.IsAlignmentNeeded && !missingCartridgeError)
            {
                tempList.Add(PrinterError.AlignmentNeeded);
            }
        }

        private void AddOldCartridgeError(IEddiePrinter eddie, IList<PrinterError> tempList)
        {
            var shelfLife = eddie.EddieSettings.CartridgeShelfLife;
            if (shelfLife is not null && shelfLife.IsExpiredAt(this.DateTimeProvider.Now))
            {
                tempList.Add(PrinterError.OldEdibleCartridge);
            }
        }

        private void AdjustCarrierStall(IList<PrinterError> tempList)
        {
            if (tempList.Contains(PrinterError.CarrierStall) && tempList.Contains(PrinterError.CarrierServoError))
            {
                tempList.Remove(PrinterError.CarrierServoError);
            }
        }

        private void AdjustCartridgeState(IHavePrintHead printer, IList<PrinterError> tempList)
        {
            var cartridgeStatus = printer.PrintHead.CartridgeInstallState;
            if (cartridgeStatus == CartridgeInstallStates.Missing)
            {
                if (tempList.Contains(PrinterError.PenTypeError) || tempList.Contains(PrinterError.PenDataError))
                {
                    // if there is a pen type or pen data error, replace that error
                    // with an invalid error
                    tempList.Add(PrinterError.InvalidCartridge);
                    tempList.Remove(PrinterError.PenTypeError);
                    tempList.Remove(PrinterError.PenDataError);
                }
                else
                {
                    // add missing cartridge error if not there already
                    tempList.Add(PrinterError.MissingCartridge);
                }
            }
            else if (cartridgeStatus == CartridgeInstallStates.Invalid)
            {
                // add invalid cartrdige error if not there already
                tempList.Add(PrinterError.InvalidCartridge);
            }
        }

        private void AdjustInkLow(IHaveInkCartridge printer, IList<PrinterError> tempList)
        {
            // this isn't included in our firmware so we add it here
            switch (printer.CartridgeInfo.InkState)
            {
                case InkStates.InkLow:
                    if (!tempList.Contains(PrinterError.InkLow))
                    {
                        tempList.Add(PrinterError.DisplayInkLow);
                    }
                    break;
                case InkStates.InkEmpty:
                    tempList.Add(PrinterError.InkEmpty);
                    break;
            }
        }

        private void AdjustCoverOpenWarning(IList<PrinterError> tempList)
        {
            // You can't hit print/cut without being in certain states, we'll check this here

            if (Printer.CurrentState == SystemStatus.CoverOpen &&
                tempList.Contains(PrinterError.CoverIsOpen) == false)
            {
                // if the printer is in cover open state, provide the warning (if the current state is preparing print printing or cutting than the error flags should be valid)
                tempList.Add(PrinterError.CoverOpenWarning);
            }
            else if (tempList.Contains(PrinterError.CoverIsOpen))
            {
                // printer state is invalid, hide any print or cut flags
                var ActiveCutAndPrintStates = new SystemStatus[] { SystemStatus.PreparingPrint, SystemStatus.Printing, SystemStatus.Cutting };
                var hasCutFlags = ActiveCutAndPrintStates.Contains(Printer.CurrentState);

                // show the cut/print errors is they are in the padding printer (special case, it's the only model that can have a job queued and be in the cover open state)
                if ((Printer.IsJobsInQueue()) || hasCutFlags)
                {
                    return;
                }

                // Remove cover open and display cover open warning
                tempList.Remove(PrinterError.CoverIsOpen);
                tempList.Add(PrinterError.CoverOpenWarning);
            }
        }

        private void AdjustPaperOut(IHaveStockFeed printer, IList<PrinterError> tempList)
        {
            if (tempList.Contains(PrinterError.PaperOut))
            {
                return;
            }

            // our firmware changes this error for IP60s (only has rolls not sheets) so we do it here
            var ip60 = printer as IIP60Printer;
            var noPaperInIP60 = ip60?.PaperChip.IsRollInstalled == false;

            if (noPaperInIP60) // we don't want a chip so we know there isn't a real "empty" paper roll
            {
                tempList.Add(PrinterError.MissingPaperRoll);
            }
            else if (!printer.StockFeed.IsPaperInstalled) // this is a general error flag, Paper Low isn't a thing for IP60s
            {
                tempList.Add(PrinterError.FeedPaper);
            }
        }
    }
}
