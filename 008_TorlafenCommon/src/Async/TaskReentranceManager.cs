using System;
using System.Threading.Tasks;
using Torlafen.Common.Logging;

namespace Torlafen.Common.Async
{
    /// <summary>
    /// Runs a task at most once at a time: callers that arrive while it runs share the running task.
    /// </summary>
    public class TaskReentranceManager<T>
    {
        private readonly object _lock = new object();
        private Task<T> _running;

        public TaskReentranceManager(Func<Task<T>> taskFactory, ITrace trace, string name)
        {
            TaskFactory = taskFactory;
            Trace = trace;
            Name = name;
        }

        private string Name { get; }
        private Func<Task<T>> TaskFactory { get; }
        private ITrace Trace { get; }

        public Task<T> ScheduleTask()
        {
            lock (_lock)
            {
                if (_running != null && !_running.IsCompleted)
                {
                    Trace?.Verbose($"[{Name}] already running; joining the running task.");
                    return _running;
                }
                _running = Task.Run(TaskFactory);
                return _running;
            }
        }
    }
}
