// Stub of the Optional.Async package (not served): the MapAsync extension that Connect.cs
// calls, over Optional's Option<T>. Replaces Optional.Async / Optional.Async.Extensions.
using System;
using System.Threading.Tasks;

namespace Optional.Async.Extensions
{
    public static class OptionAsyncExtensions
    {
        public static Task<Option<TResult>> MapAsync<T, TResult>(this Option<T> option, Func<T, Task<TResult>> mapping) =>
            option.Match(
                async some => Option.Some(await mapping(some).ConfigureAwait(false)),
                () => Task.FromResult(Option.None<TResult>()));
    }
}
