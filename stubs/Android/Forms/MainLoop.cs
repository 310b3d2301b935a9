// Stand-in for Xamarin.Forms' Android platform: the app's main (UI) thread and its message loop.
// Device.BeginInvokeOnMainThread, Device.StartTimer and await continuations all run here; after
// each turn that ran something, the text screen redraws if the page changed.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms.Platform.Android
{
    public static class MainLoop
    {
        private sealed class LoopTimer
        {
            public DateTime Due;
            public TimeSpan Interval;
            public Func<bool> Callback;
        }

        private sealed class LoopContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => MainLoop.Post(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
        }

        private static readonly object Gate = new object();
        private static readonly Queue<Action> Queue = new Queue<Action>();
        private static readonly List<LoopTimer> Timers = new List<LoopTimer>();
        private static Thread _thread;
        private static bool _quit;

        /// <summary>The loop's thread, or null while no loop runs.</summary>
        public static Thread Thread => _thread;

        /// <summary>True on the loop's thread, and anywhere while no loop runs yet.</summary>
        public static bool IsMainThread => _thread == null || _thread == Thread.CurrentThread;

        /// <summary>Raised on the loop for an exception that escaped a queued action; without a
        /// handler it is written to stderr and the loop goes on.</summary>
        public static event Action<Exception> UnhandledException;

        public static void Post(Action action)
        {
            lock (Gate)
            {
                Queue.Enqueue(action);
                Monitor.PulseAll(Gate);
            }
        }

        /// <summary>Calls <paramref name="callback"/> on the loop every interval while it returns true.</summary>
        public static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (Gate)
            {
                Timers.Add(new LoopTimer { Due = DateTime.UtcNow + interval, Interval = interval, Callback = callback });
                Monitor.PulseAll(Gate);
            }
        }

        public static Task InvokeAsync(Action action) => InvokeAsync<object>(() => { action(); return Task.FromResult<object>(null); });
        public static Task<T> InvokeAsync<T>(Func<T> func) => InvokeAsync(() => Task.FromResult(func()));
        public static Task InvokeAsync(Func<Task> func) => InvokeAsync<object>(async () => { await func(); return null; });

        public static Task<T> InvokeAsync<T>(Func<Task<T>> func)
        {
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(async () =>
            {
                try { done.SetResult(await func()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task;
        }

        /// <summary>The host's way: runs the loop on the calling thread until Quit or the end of
        /// standard input; each line a person types goes to the screen. <paramref name="start"/>
        /// is the loop's first action (e.g. creating the application and the activity).</summary>
        public static void Run(Action start = null)
        {
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    var typed = line;
                    Post(() => Screen.Current.TypeNow(typed));
                }
                Quit();
            }) { IsBackground = true, Name = "input" };
            Loop(start, reader);
        }

        /// <summary>The tests' way: runs the loop on a background thread; returns once it runs.</summary>
        public static void Start(Action start = null)
        {
            lock (Gate)
            {
                if (_thread != null) { if (start != null) Post(start); return; }
            }
            var running = new ManualResetEventSlim();
            new Thread(() => Loop(start, null, running)) { IsBackground = true, Name = "main" }.Start();
            running.Wait();
        }

        public static void Quit()
        {
            lock (Gate)
            {
                _quit = true;
                Monitor.PulseAll(Gate);
            }
        }

        private static void Loop(Action start, Thread reader, ManualResetEventSlim running = null)
        {
            lock (Gate)
            {
                if (_thread != null) throw new InvalidOperationException("The main loop already runs.");
                _thread = Thread.CurrentThread;
                _quit = false;
            }
            SynchronizationContext.SetSynchronizationContext(new LoopContext());
            if (start != null) Post(start);
            running?.Set();
            reader?.Start();
            try
            {
                while (true)
                {
                    var batch = new List<Action>();
                    lock (Gate)
                    {
                        while (!_quit && Queue.Count == 0 && !AnyDue(out var wait))
                            Monitor.Wait(Gate, wait);
                        if (_quit) break;
                        batch.AddRange(Queue);
                        Queue.Clear();
                        var now = DateTime.UtcNow;
                        foreach (var timer in Timers.ToArray())
                        {
                            if (timer.Due > now) continue;
                            Timers.Remove(timer);
                            batch.Add(() =>
                            {
                                if (!timer.Callback()) return;
                                timer.Due = DateTime.UtcNow + timer.Interval;
                                lock (Gate) Timers.Add(timer);
                            });
                        }
                    }
                    foreach (var action in batch) Execute(action);
                    Execute(Screen.Current.Refresh);
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(null);
                lock (Gate) _thread = null;
            }
        }

        private static bool AnyDue(out int waitMs)
        {
            waitMs = Timeout.Infinite;
            var now = DateTime.UtcNow;
            foreach (var timer in Timers)
            {
                var ms = (int)Math.Ceiling((timer.Due - now).TotalMilliseconds);
                if (ms <= 0) return true;
                if (waitMs == Timeout.Infinite || ms < waitMs) waitMs = ms;
            }
            return false;
        }

        private static void Execute(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                var handler = UnhandledException;
                if (handler != null) handler(e);
                else Console.Error.WriteLine("main loop: unhandled exception: " + e);
            }
        }
    }
}
