// Part of the phone stand-in: the main thread's loop. Posted work, awaits that come back to the
// main thread and Device.BeginInvokeOnMainThread all run here, one at a time.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace DeviceHost
{
    public class MainThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();

        public Thread Thread { get; } = Thread.CurrentThread;

        /// <summary>
        /// When the loop last ran something.
        /// </summary>
        public DateTime LastActivity { get; private set; } = DateTime.UtcNow;

        public bool IsIdle => _queue.Count == 0;

        public override void Post(SendOrPostCallback callback, object state) => _queue.Add(() => callback(state));

        public void Post(Action action) => _queue.Add(action);

        /// <summary>
        /// Runs the next piece of work, waiting up to timeout for one. False when none came.
        /// </summary>
        public bool RunNext(TimeSpan timeout)
        {
            if (!_queue.TryTake(out var action, timeout))
            {
                return false;
            }
            action();
            LastActivity = DateTime.UtcNow;
            return true;
        }
    }
}
