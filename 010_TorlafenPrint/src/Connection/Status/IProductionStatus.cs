/*
 * Exposes speed and PWM readings as read-only byte properties.
 */
namespace Torlafen.Print.Connection.Status
{
  internal interface IProductionStatus
  {
    byte AverageSpeed { get; }
    byte NominalPWM { get; }
    byte VariationPWM { get; }
  }
}
