/*
 * Exposes a single read-only 16-bit value named STM32Version.
 */
namespace Torlafen.Print.Connection.Status
{
  internal interface ISTM32Status
  {
    ushort STM32Version { get; }
  }
}
