/*
 * Record equality compares the three components through each component type's own Equals.
 */
namespace Torlafen.Print.PrinterDefinitions.Freddie
{
    public record FreddieCombinedStatus(
        FreddieStatusA StatusA,
        FreddieStatusB StatusB,
        FreddieSoftwareSettings SoftwareSettings);
}
