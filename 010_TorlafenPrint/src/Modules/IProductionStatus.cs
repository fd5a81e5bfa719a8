/*
 * Reads three byte results from a status and builds commands for the carrier test, the feed test
 * and clearing the change counts.
 */
namespace Torlafen.Print.Modules
{
    internal interface IProductionStatus<TStatus, TCommand>
    {
        byte AverageSpeed(TStatus status);


        byte NominalPWM(TStatus status);


        byte VariationPWM(TStatus status);

        TCommand CarrierMechanismTestCommand();
        TCommand ClearChangeCountsCommand();
        TCommand FeedMechanismTestCommand();
    }
}
