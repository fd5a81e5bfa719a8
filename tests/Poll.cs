using System;
using System.Threading.Tasks;

namespace Torlafen.Tests
{
    /// <summary>Checks a condition every 20 ms, for up to 10 s, until it holds.</summary>
    public static class Poll
    {
        public static async Task<bool> Until(Func<Task<bool>> condition)
        {
            for (var i = 0; i < 500; i++)
            {
                if (await condition()) return true;
                await Task.Delay(20);
            }
            return false;
        }

        public static Task<bool> Until(Func<bool> condition) => Until(() => Task.FromResult(condition()));
    }
}
