/*
 * Lists five cartridge conditions; Normal comes first, so it is the default value.
 */
namespace Torlafen.Print.Modules
{
  public enum CartridgeState
  {
    Normal,
    Invalid,
    Missing,
    InkLow,
    InkEmpty
  }
}
