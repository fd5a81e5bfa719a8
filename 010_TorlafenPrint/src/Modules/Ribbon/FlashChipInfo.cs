namespace Torlafen.Print.Modules.Ribbon;
/// <summary>
/// Information about a flash chip
/// </summary>
public record FlashChipInfo(string Manf, string Description, string LotNumber);
