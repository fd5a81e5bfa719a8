/*
 * Estimates ink level, per-page ink share and cost, and page yield for a single-body cartridge, so
 * the three colour values it reports are always equal. Every estimate compares a spit count
 * against MaxSpitCount, the rated spit capacity inherited from PrintHead. Guards return zero
 * instead of dividing by zero.
 */
using Torlafen.Common.GraphQL;
using Torlafen.Common.Ini;
using Torlafen.Common.Logging;
using Torlafen.Common.Xml;
using Torlafen.Print.CommonTypes;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;
using System;

namespace Torlafen.Print.Modules
{
    public class UnibodyPrinthead : PrintHead
    {

        internal UnibodyPrinthead(ICartridgeStatus status, ICartridgeCommands commands, IPrinterConnection connection, ICartridgeValue defaultCartridge, ITrace trace) : base(status, commands, connection, defaultCartridge, trace)
        {
        }

        public override InkPercentObject InkPercentRemaining
        {
            get
            {
                // Only 90% of MaxSpitCount counts as usable. With MaxSpitCount 1000 and 450 spits
                // used, (900 - 450) / 900 gives 0.5, and use beyond 900 gives a negative result.
                Double qty;
                if (MaxSpitCount == 0)
                    qty = 0;
                else
                    qty = (MaxSpitCount * .9 - SpitsUsed.Maximum) / (MaxSpitCount * .9);
                return new InkPercentObject(qty, qty, qty);
            }
        }

        public override InkPercentObject PercentageUsedPerPage(SpitsObject spitsPerPage)
        {
            Double qty;
            if (MaxSpitCount == 0)
                qty = 0;
            else
                qty = (double)spitsPerPage.Maximum / MaxSpitCount;
            return new InkPercentObject(qty, qty, qty);
        }

        public override double CostPerPage(SpitsObject spitsPerPage)
        {
            return CostPerPage(spitsPerPage, Cost);
        }

        public override double CostPerPage(SpitsObject spitsPerPage, Double cartridgeCost)
        {
            if (MaxSpitCount == 0)
                return 0;
            // Dividing as decimal keeps the fraction: a cost of 20 with 50 of 1000 spits per page
            // gives 20 * 0.05 = 1.0.
            return (cartridgeCost * (double)( (decimal)spitsPerPage.Maximum / (decimal)MaxSpitCount));
        }

        public override int PagesFromFull(SpitsObject spitsPerPage)
        {
            if (spitsPerPage.Maximum == 0)
                return 0;
            return Convert.ToInt32(MaxSpitCount / spitsPerPage.Maximum);
        }

        public override int PagesRemaining(SpitsObject spitsPerPage)
        {
            if (spitsPerPage.Maximum == 0)
                return 0;
            // Unlike InkPercentRemaining, this treats the full MaxSpitCount as available rather
            // than 90% of it.
            if (SpitsUsed.Maximum > MaxSpitCount)
                return 0;
            return Convert.ToInt32((MaxSpitCount - SpitsUsed.Maximum) / spitsPerPage.Maximum);
        }

    }
}
