/*
 * Carrier and feed each have an average speed and two PWM results as ints. The copy calls and the
 * test starters are separate members, and each starter returns a bool.
 */
namespace Torlafen.Print.Modules
{
    public interface IProductionTests
    {

        int CarrierAverageSpeed { get; }
        int CarrierNominalPWM { get; }
        int CarrierVariationPWM { get; }
        int FeedAverageSpeed { get; }
        int FeedNominalPWM { get; }
        int FeedVariationPWM { get; }

        void CopyCarrierResults();
        void CopyFeedResults();

        bool ResetTotalPrints();
        bool StartCarrierTest();
        bool StartFeedTest();
    }
}
