/*
 * Exposes one job-cancelling call, which returns nothing to report its outcome.
 */
namespace Torlafen.Print.Modules.EatDataMode
{
    public interface IEatDataModule
    {

        void TryCancelJobs();
    }
}
