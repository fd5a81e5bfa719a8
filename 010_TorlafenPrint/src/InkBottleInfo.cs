/*
 * Holds one ink bottle's readings and derives from them its ink type and the fraction of ink
 * remaining.
 */
namespace Torlafen.Print
{
    using Torlafen.Print.Modules;
    using System.Resources;

    public record InkBottleInfo
    {
        public InkBottleInfo(byte tagnumber, byte tankID, byte gasGauge, long accumulatedSpits, bool isFirstBottle, byte errorCount, BottleMaxSpitsInfo maxSpitsInfo)
        {
            this.TagNumber = tagnumber;
            this.TankID = tankID;

            this.GasGauge = gasGauge;
            this.AccumulatedSpits = accumulatedSpits;
            this.IsFirstBottle = isFirstBottle;
            this.MaxSpitsInfo = maxSpitsInfo;
            // Only whether the error count is non-zero is kept; the count itself is dropped.
            this.HasErrors = errorCount != 0;
        }

        public long AccumulatedSpits { get; }


        public byte GasGauge { get; }


        public bool HasErrors { get; }

        public bool IsFirstBottle { get; }

        public BottleMaxSpitsInfo MaxSpitsInfo { get; }

        public byte TagNumber { get; }

        public byte TankID { get; }

        public InkJetType GetInkType()
        {
            // Tank IDs 0x04 to 0x06 map to pigment ink, and every other ID, including unknown
            // ones, maps to dye.
            return this.TankID switch
            {
                0x04 or 0x05 or 0x06 => InkJetType.Pigment,
                _ => InkJetType.Dye
            };
        }

        public double PercentRemaining()
        {
            // Returns a fraction, not a percentage: with 300 million max spits and 75 million
            // accumulated it gives 225/300 = 0.75.
            long maxSpits = this.MaxSpitsInfo.GetMaxSpits(this.IsFirstBottle);
            return (double)(maxSpits - this.AccumulatedSpits) / maxSpits;
        }
    }
}
