/*
 * Concrete aggregator for a reference-typed value, where null means nothing is pending. When the
 * debounce interval elapses, the stored instance is handed to the supplied delegate.
 */
using System;
using System.Threading.Tasks;

namespace Torlafen.Common
{
    public class ReferenceActionAggregator<TAction> : ActionAggregator where TAction : class
    {
        private readonly Func<TAction, Task<bool>> _finalAction;
        private TAction _lastValue;

        public ReferenceActionAggregator(Func<TAction, Task<bool>> finalAction, Func<bool> canExecute = null)
            : base(canExecute)
        {
            _finalAction = finalAction;
        }

        public TAction LastValue
        {
            get => _lastValue;
            set
            {
                // Uses reference comparison. Assigning the same instance or a new one rearms the
                // timer either way, while assigning null does not start it.
                if(_lastValue != value)
                    _lastValue = value;

                UpdateTimer();
            }
        }

        protected override async Task<bool> FinalAction()
        {
            return await _finalAction(LastValue);
        }

        protected override bool HasValue()
        {
            return LastValue != null;
        }

        protected override void SetValueEmpty()
        {
            // Going through the setter also calls UpdateTimer, which does nothing to the timer
            // once the value is null.
            LastValue = null;
        }

        public static ReferenceActionAggregator<TAction> Sync(Func<TAction, bool> setAction, Func<bool> canExecute = null)
        {
            // Task.Run moves the synchronous delegate onto the thread pool, so it fits the
            // asynchronous action signature.
            return Async(value => Task.Run(() => setAction(value)), canExecute);
        }

        public static ReferenceActionAggregator<TAction> Async(Func<TAction, Task<bool>> setAction, Func<bool> canExecute = null)
        {
            return new ReferenceActionAggregator<TAction>(setAction, canExecute);
        }
    }
}
