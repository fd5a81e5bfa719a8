/*
 * Exposes read-only counters: 64-bit per-colour spit counts and a 32-bit print total.
 */
namespace Torlafen.Print.Connection.Status
{
  internal interface IStatisticStatus
  {
    ulong CyanSpitsUsed { get; }

    ulong MagentaSpitsUsed { get; }

    uint TotalPrints { get; }

    ulong YellowSpitsUsed { get; }
  }
}
