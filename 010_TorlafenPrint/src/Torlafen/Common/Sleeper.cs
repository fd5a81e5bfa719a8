/*
 * Real timing behind ISleeper: Delay awaits a timer without blocking the thread, while Sleep
 * blocks the calling thread for the whole period.
 */
using System.Threading.Tasks;

namespace Torlafen.Common
{
    internal class Sleeper : ISleeper
    {
        public async Task Delay(int millisecondDelay)
        {
            await Task.Delay(millisecondDelay);
        }

        public void Sleep(int millisecondSleep)
        {
            System.Threading.Thread.Sleep(millisecondSleep);
        }
    }
}
