using System.Threading.Tasks;

namespace Torlafen.Common
{
    /// <summary>
    /// A simple wrapper around System.Threading.Thread.Sleep();
    /// This was added to avoid problems testing things
    /// that have sleeps in them.
    /// </summary>
    public interface ISleeper
    {
        void Sleep(int millisecondSleep);
        Task Delay(int millisecondDelay);
    }
}
