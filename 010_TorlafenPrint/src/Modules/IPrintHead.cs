namespace Torlafen.Print.Modules
{
    /// <summary>
    /// The print head of an ink printer: maintenance, alignment, carrier and OEM cartridge state.
    /// </summary>
    public interface IPrintHead : ICartridgeMaintenance, ICartridgeAlignment, ICarrierInfo, ICartridgeOEM
    {
    }
}
