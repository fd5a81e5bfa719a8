/*
 * Takes a named system semaphore with a single slot, so it acts as a lock across processes, and
 * reports the result as an Either. Right holds the acquired semaphore, which the caller must then
 * release and dispose. Left holds the ConnectionIssues reason.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Torlafen.Common.Functional;
using Torlafen.Common.Logging;

namespace Torlafen.Print.Connection {
public static class SemaphoreHelper {
  public static async Task<Either<ConnectionIssues, Semaphore>> AcquireSemaphoreAsync(this string semaphoreName, ITrace trace) {
    var logDetail = $" [Name: {semaphoreName}]";
    try {
      var semaphore = new Semaphore(1, 1, semaphoreName);
      // WaitOne blocks, so it runs on a thread-pool thread; with at most 300 ms of waiting, a lock
      // that is already held yields ResourceLocked instead of a hang.
      if (!await Task.Run(() => semaphore.WaitOne(300)).ConfigureAwait(false)) {
        trace.Info("Semaphore could not be accessed." + logDetail);
        semaphore.Dispose();
        return Either<ConnectionIssues, Semaphore>.Left(ConnectionIssues.ResourceLocked);
      }
      trace.Verbose("Accessed semaphore." + logDetail);
      return Either<ConnectionIssues, Semaphore>.Right(semaphore);

    } catch (IOException e) {
      trace.Error(ExceptionMessage.Handled(e, "Failed to create semaphore." + logDetail));
      return Either<ConnectionIssues, Semaphore>.Left(ConnectionIssues.SemaphoreInvalid);
    }
  }
}
}
