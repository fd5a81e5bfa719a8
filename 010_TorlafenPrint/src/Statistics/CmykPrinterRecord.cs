/*
 * Snapshot of a printer's print total and time plus cumulative ink spits per colour, taken from a
 * cartridge, from the cyan, magenta and yellow bottles, or from explicit numbers; comparing two
 * snapshots yields the ink used between them.
 */
using System;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Statistics
{
    public class CmykPrinterRecord : PrinterStateRecord
    {
        public CmykPrinterRecord(IHaveInkCartridge printer) : base(printer)
        {
            var cartridge = printer.CartridgeInfo.Cartridge;
            // Throws rather than record a snapshot with no spit counts.
            if (cartridge == null)
                throw new ArgumentException("Cannot create a printer record from an unknown cartridge");
            SpitsUsed = cartridge.GetSpitsUsed();
        }

        public CmykPrinterRecord(IHaveInkBottleCartridge printer) : base(printer)
        {
            var cyanBottle = printer.CartridgeAndBottleInfo.CyanBottle;
            var magentaBottle = printer.CartridgeAndBottleInfo.MagentaBottle;
            var yellowBottle = printer.CartridgeAndBottleInfo.YellowBottle;
            // All three bottles must be known, since each one supplies one colour's count.
            if (cyanBottle == null || magentaBottle == null || yellowBottle == null)
            {
                throw new ArgumentException($"Cannot create a record with any unknown bottles. [Cyan: {cyanBottle}] [Magenta: {magentaBottle}] [Yellow: {yellowBottle}]");
            }
            SpitsUsed = new CmykValues(cyanBottle.AccumulatedSpits, magentaBottle.AccumulatedSpits, yellowBottle.AccumulatedSpits);
        }

        public CmykPrinterRecord(long cyan = 0, long magenta = 0, long yellow = 0)
        {
            SpitsUsed = new CmykValues(cyan: cyan, magenta: magenta, yellow: yellow, black: 0);
        }

        public CmykValues SpitsUsed { get; }

        public override PrintJobDelta GetDelta(PrinterStateRecord previousData)
        {
            var delta = base.GetDelta(previousData);
            // Against a record without spit counts, only the prints and time delta is returned.
            if (!(previousData is CmykPrinterRecord cmykPrevious)) return delta;

            // Negative differences are clamped to zero, so cyan at 120 now against 150 before
            // counts as 0, not -30; black is not compared.
            var cyanDelta = Math.Max(SpitsUsed.Cyan - cmykPrevious.SpitsUsed.Cyan, 0);
            var magentaDelta = Math.Max(SpitsUsed.Magenta - cmykPrevious.SpitsUsed.Magenta, 0);
            var yellowDelta = Math.Max(SpitsUsed.Yellow - cmykPrevious.SpitsUsed.Yellow, 0);
            return new CmykJobDelta(delta.PrintsDelta, delta.TimeDelta,
                new CmykValues(cyanDelta, magentaDelta, yellowDelta));
        }
    }
}
