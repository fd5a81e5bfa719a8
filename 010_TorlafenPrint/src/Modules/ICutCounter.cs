using System.Threading.Tasks;
namespace Torlafen.Print.Modules
{
    public interface ICutCounter
    {
        //--Cut Counter
        /// <summary>
        /// Gets the Total number of cuts performed by the printer since Cut counter was reset
        /// </summary>
        int CutsSinceLastReset { get; }
        /// <summary>
        /// Gets the total number of cuts performed by the printer.
        /// </summary>
        int TotalNumberOfCuts { get; }

        /// <summary>
        /// Asynchronous method to reset the cut counter of the printer.
        ///  <returns>Returns true if Cut Counter reset was successful, otherwise returns false</returns>
        /// </summary>
        Task<bool> ResetCutCounterAsync();
    }
}
