/*
 * Decodes a cartridge's one-byte starting-use date, read relative to the printer's current year,
 * into a start date and a fixed expiry date, and answers whether a given date is past that expiry.
 * FromStatus is the decoding entry point and returns null for an all-ones byte or a missing
 * cartridge. The constructor derives the expiry from whatever start date it is given.
 */
using System;

namespace Torlafen.Print
{
    /// <summary>
    /// DateWithExpiration tracks the calculation of when a cartridge will expire.
    /// </summary>
    /// <remarks>
    /// From the spec, item 17:
    /// Print system must be able to decode starting use date as follows. The PEN reports the
    /// starting use date as a byte. Two most significant bits of the byte represent a 2 bit
    /// quantity added to the current year value (represented as a 16 bit unsigned integer). Once
    /// this 2 bit quantity is added to the current year, it represents a year in the year_format
    /// stated earlier. The remaining 6 bits represent “weeks”. Week 0 is same week as January
    /// 1st of current year. Each remaining value represents a starting week offset from the
    /// first week of the year calculated above.
    /// Each PEN has 6 months of active life after its starting use date.
    /// </remarks>
    [Serializable]
    public record DateWithExpiration
    {
        /// <param name="date">The date the cartridge was first used</param>
        public DateWithExpiration(DateTime date)
        {
            StartingUseDate = date;
            // Active life is a fixed 168 days (4 × 6 weeks), not six calendar months, so the span
            // is the same whatever month the cartridge starts in.
            ExpirationDate = StartingUseDate + TimeSpan.FromDays(4 * 6 * 7);
        }

        /// <summary>
        /// The date on which the cartridge was first used.
        /// </summary>
        public DateTime StartingUseDate { get; }

        /// <summary>
        /// The date on which the cartridge will expire.
        /// </summary>
        public DateTime ExpirationDate { get; }

        /// <returns>Is the cartridge expired at the given date?</returns>
        public bool IsExpiredAt(DateTime target)
        {
            // Strictly after, so on the expiration instant itself the cartridge still counts as
            // not expired.
            return target > ExpirationDate;
        }

        /// <param name="penStartingUseDate">The date the cartridge was first used</param>
        /// <param name="yearCurrent">The current year on the printer</param>
        /// <param name="cartridgeID">The id of the cartridge which provides the date</param>
        /// <returns>A new DateWithExpiration object</returns>
        public static DateWithExpiration? FromStatus(byte penStartingUseDate, int yearCurrent, LogicalCartridgeID cartridgeID)
        {
            // An all-ones byte is treated as carrying no date and yields null.
            if (penStartingUseDate == 0xFF)
                return null;

            // Not a full date code but we want to guard over the code as well
            if (cartridgeID == LogicalCartridgeID.MissingCartridge)
                return null;

            // Extract the two bits
            uint dateRaw = penStartingUseDate;
            // The top two bits give a year offset of 0-3, and the low six bits give a week count
            // of 0-63.
            int yearOffset = Convert.ToInt32(dateRaw >> 6);

            // Extract the week
            int totalWeeks = Convert.ToInt32(dateRaw & 0b00111111);

            // Now we have to actually use the date.
            int offset = yearCurrent % 4;
            int baseYear = yearCurrent - offset;
            int year;

            // The two bits place the year within a four-year cycle, and a value past the current
            // year's position must come from the previous cycle; e.g. if the current year leaves
            // remainder 1 mod 4, top bits 2 or 3 give a year three or two years back, while 0 or 1
            // give last year or this year.
            if (yearOffset > offset)
            {
                year = (baseYear - 4 + yearOffset);
            }
            else
            {
                year = (baseYear + yearOffset);
            }

            // January ...
            DateTime startDate = new(year, 1, 1);

            // Adds whole weeks to January 1 one at a time, so week 0 stays on January 1 and week
            // 63 lands 441 days later, in the following year.
            while (totalWeeks > 0)
            {
                startDate += TimeSpan.FromDays(7);
                totalWeeks--;
            }

            return new(startDate);
        }
    }
}
