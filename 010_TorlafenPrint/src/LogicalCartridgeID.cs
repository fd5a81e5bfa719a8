/*
 * Cartridge ids pack one code into the upper four bits and another into the lower four bits.
 */
namespace Torlafen.Print
{
    /// <summary>
    /// Cartridge identification type.
    /// </summary>
    public enum LogicalCartridgeID : byte
    {
        MissingCartridge = 2 << 4,
        /// <summary>
        /// For example, 3 &lt;&lt; 4 | 4 is 0x34, decimal 52; shift binds tighter than OR, so no
        /// brackets are needed.
        /// </summary>
        CartridgeLotusBW = 3 << 4 | 4,
        CartridgeRushmoreBW = 3 << 4 | 15,
        CartridgeLotusColor = 5 << 4 | 4,
        CartridgeDXLColor = 5 << 4 | 6,
        CartridgeLotusVaritronicsPigmentColor = 5 << 4 | 8,
        CartridgeLotusDXLPigmentColor = 5 << 4 | 9,
        CartridgeRushmoreColor = 5 << 4 | 15,
        CartridgeJunoColor = 6 << 4 | 4,
        KaoJunoColor = 6 << 4 | 7,
        CartridgeJunoPigment = 7 << 4 | 4
    }
}
