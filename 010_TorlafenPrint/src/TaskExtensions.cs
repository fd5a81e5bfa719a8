/*
 * Lets a caller stop waiting on a task when a token is cancelled. The token's callback completes a
 * completion source, and whichever finishes first, the task or that source, decides the outcome.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Torlafen.Print
{
    public static class TaskExtensions
    {
        public static async Task<T> WithCancellation<T>(this Task<T> task, CancellationToken cancellationToken)
        {
            var cancellationCompletionSource = new TaskCompletionSource<bool>();

            using(cancellationToken.Register(() => cancellationCompletionSource.TrySetResult(true)))
            {
                var t = await Task.WhenAny(task, cancellationCompletionSource.Task).ConfigureAwait(false);
                
                // Cancellation only abandons the wait. The original task keeps running, and its
                // result or fault is not observed here.
                if(task != t)
                {
                    throw new OperationCanceledException(cancellationToken);
                }
            }

            // Awaiting the already finished task returns its result, or rethrows its exception if
            // it faulted.
            return await task.ConfigureAwait(false);
        }
        
        public static async Task WithCancellation(this Task task, CancellationToken cancellationToken)
        {
            var cancellationCompletionSource = new TaskCompletionSource<bool>();

            using(cancellationToken.Register(() => cancellationCompletionSource.TrySetResult(true)))
            {
                var t = await Task.WhenAny(task, cancellationCompletionSource.Task).ConfigureAwait(false);
                
                if(task != t)
                {
                    throw new OperationCanceledException(cancellationToken);
                }
            }

            await task.ConfigureAwait(false);
        }
    }
}
