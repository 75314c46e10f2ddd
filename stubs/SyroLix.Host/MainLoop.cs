// Part of the host stand-in: the platform's main thread. On a phone the UI thread runs a message
// loop; here one thread pumps a queue, and BeginInvokeOnMainThread, the Rx main-thread scheduler
// and awaited continuations all come back to it.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace SyroLix.Host
{
    public sealed class MainLoop : SynchronizationContext
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private int _threadId;
        private int _executed;

        public static MainLoop Current { get; } = new MainLoop();

        public bool IsMainThread => Thread.CurrentThread.ManagedThreadId == _threadId;

        public override void Post(SendOrPostCallback d, object state) => _queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsMainThread) d(state);
            else { var done = new ManualResetEventSlim(); _queue.Add(() => { try { d(state); } finally { done.Set(); } }); done.Wait(); }
        }

        public void Post(Action action) => _queue.Add(action);

        /// <summary>Makes the calling thread the main thread and pumps until the task completes.</summary>
        public T Run<T>(Func<Task<T>> body)
        {
            var previous = SynchronizationContext.Current;
            _threadId = Thread.CurrentThread.ManagedThreadId;
            SetSynchronizationContext(this);
            try
            {
                var task = body();
                while (!task.IsCompleted)
                {
                    if (_queue.TryTake(out var action, 20)) Execute(action);
                }
                return task.GetAwaiter().GetResult();
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }

        public void Run(Func<Task> body) => Run(async () => { await body(); return true; });

        /// <summary>Waits, while the loop pumps, until a quiet period passes with nothing run but this wait and no work in flight.</summary>
        public async Task Settle(Func<bool> busy = null, int quietMilliseconds = 150)
        {
            var deadline = DateTime.UtcNow.AddSeconds(30);
            while (DateTime.UtcNow < deadline)
            {
                var executed = _executed;
                await Task.Delay(quietMilliseconds);
                if (_executed - executed <= 1 && _queue.Count == 0 && (busy == null || !busy())) return;
            }
        }

        private void Execute(Action action)
        {
            _executed++;
            try { action(); }
            catch (Exception e) { Console.Error.WriteLine($"[unhandled] {e.GetType().Name}: {e.Message}"); }
        }
    }
}
