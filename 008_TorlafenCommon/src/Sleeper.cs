/*
 * Implements ISleeper with two kinds of wait: Delay awaits a timer without holding the thread,
 * while Sleep blocks the calling thread.
 */
using System.Threading.Tasks;

namespace Torlafen.Common
{
    public class Sleeper : ISleeper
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
