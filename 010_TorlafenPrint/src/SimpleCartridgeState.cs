/*
 * Reduces a cartridge ID to its brand and ink type, and FromStatus yields null when the ID reports
 * no brand, so callers get both values or nothing.
 */
#nullable enable
using Torlafen.Print.Modules;

namespace Torlafen.Print
{
    public record SimpleCartridgeState
    {
        internal SimpleCartridgeState(PenModels brand, InkJetType inkType)
        {
            Brand = brand;
            InkType = inkType;
        }

        public PenModels Brand { get; }
        public InkJetType InkType { get; }

        internal static SimpleCartridgeState? FromStatus(LogicalCartridgeID cartridgeId)
        {
            var brand = cartridgeId.GetBrand();
            if (!brand.HasValue)
                return null;

            return new SimpleCartridgeState(brand.Value, cartridgeId.GetInkType());
        }
    }
}
#nullable restore
