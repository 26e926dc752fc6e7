// Stands in for Android.OS.Looper (Xamarin.Android, Mono.Android.dll): the message loop of the
// app's main thread. Here the main looper runs on a thread of its own ("main"), started the first
// time Looper.MainLooper is asked for, with a SynchronizationContext that posts to it, so an await
// on the main thread resumes there as it does on a phone.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Android.OS
{
    /// <summary>
    /// Runs the messages that Handlers post, each when it falls due, one at a time on its thread.
    /// </summary>
    public sealed class Looper
    {
        static readonly object s_lock = new object();
        static readonly Stopwatch s_uptime = Stopwatch.StartNew();
        static Looper s_mainLooper;
        [ThreadStatic]
        static Looper t_myLooper;

        readonly object m_lock = new object();
        readonly List<Message> m_messages = new List<Message>();
        readonly List<Exception> m_uncaught = new List<Exception>();
        readonly Thread m_thread;
        bool m_running;
        volatile bool m_quit;

        /// <summary>
        /// A message: the callback that a Handler posted and the uptime at which it falls due.
        /// </summary>
        sealed class Message
        {
            public Handler Handler;
            public Action Callback;
            public long When;
        }

        /// <summary>
        /// Posts to its looper, so that continuations of awaits on the looper thread run there.
        /// </summary>
        sealed class LooperSynchronizationContext : SynchronizationContext
        {
            readonly Handler m_handler;

            public LooperSynchronizationContext(Looper looper)
            {
                m_handler = new Handler(looper);
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                m_handler.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                m_handler.Looper.RunSync(() => d(state));
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }

        Looper(string name)
        {
            m_thread = new Thread(Loop) { Name = name, IsBackground = true };
        }

        /// <summary>
        /// The looper of the app's main thread. Its thread starts on the first call, and again on
        /// the first call after it was quit.
        /// </summary>
        public static Looper MainLooper
        {
            get
            {
                lock (s_lock)
                {
                    if (s_mainLooper == null || s_mainLooper.m_quit)
                    {
                        s_mainLooper = new Looper("main");
                        s_mainLooper.m_thread.Start();
                    }
                    return s_mainLooper;
                }
            }
        }

        /// <summary>
        /// The looper that runs the calling thread, or null when the thread has none.
        /// </summary>
        public static Looper MyLooper()
        {
            return t_myLooper;
        }

        /// <summary>
        /// Milliseconds since this process started, the clock that delays are measured on.
        /// </summary>
        internal static long UptimeMillis
        {
            get { return s_uptime.ElapsedMilliseconds; }
        }

        /// <summary>
        /// The thread that this looper runs on.
        /// </summary>
        public Thread Thread
        {
            get { return m_thread; }
        }

        /// <summary>
        /// True when called on this looper's thread.
        /// </summary>
        public bool IsCurrentThread
        {
            get { return Thread.CurrentThread == m_thread; }
        }

        /// <summary>
        /// The exceptions that escaped a message (on a phone each would end the app); the looper
        /// prints each one and goes on with the next message.
        /// </summary>
        public IReadOnlyList<Exception> UncaughtExceptions
        {
            get
            {
                lock (m_lock)
                {
                    return m_uncaught.ToArray();
                }
            }
        }

        /// <summary>
        /// Ends the loop; messages not yet run are dropped and later posts are refused.
        /// </summary>
        public void Quit()
        {
            lock (m_lock)
            {
                m_quit = true;
                m_messages.Clear();
                Monitor.PulseAll(m_lock);
            }
        }

        /// <summary>
        /// Blocks until no message is due and none is running (messages posted for later don't
        /// count). False when the timeout passed first; Timeout.InfiniteTimeSpan waits as long as
        /// it takes.
        /// </summary>
        public bool WaitUntilIdle(TimeSpan timeout)
        {
            if (IsCurrentThread)
                throw new InvalidOperationException("WaitUntilIdle can't be called on the looper's own thread.");
            var clock = Stopwatch.StartNew();
            var step = TimeSpan.FromMilliseconds(10);
            lock (m_lock)
            {
                while (!m_quit && (m_running || (m_messages.Count > 0 && m_messages[0].When <= UptimeMillis)))
                {
                    var left = timeout == Timeout.InfiniteTimeSpan ? step : timeout - clock.Elapsed;
                    if (left <= TimeSpan.Zero)
                        return false;
                    // Woken when a message ends; the timed wake catches a message falling due.
                    Monitor.Wait(m_lock, left < step ? left : step);
                }
                return true;
            }
        }

        /// <summary>
        /// Runs the action on this looper and waits for it; an exception it throws is thrown here.
        /// </summary>
        internal void RunSync(Action action)
        {
            if (IsCurrentThread)
            {
                action();
                return;
            }
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                Action run = () =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        error = ExceptionDispatchInfo.Capture(e);
                    }
                    finally
                    {
                        done.Set();
                    }
                };
                if (!Enqueue(null, run, 0))
                    throw new InvalidOperationException("The looper has quit.");
                while (!done.Wait(50))
                {
                    if (m_quit)
                        throw new InvalidOperationException("The looper quit before the action ran.");
                }
            }
            error?.Throw();
        }

        internal bool Enqueue(Handler handler, Action callback, long delayMillis)
        {
            if (callback == null)
                throw new ArgumentNullException(nameof(callback));
            lock (m_lock)
            {
                if (m_quit)
                    return false;
                var message = new Message
                {
                    Handler = handler,
                    Callback = callback,
                    When = UptimeMillis + Math.Max(0, delayMillis),
                };
                // Ordered by due time, and in posting order among those due at the same time.
                int i = m_messages.Count;
                while (i > 0 && m_messages[i - 1].When > message.When)
                    i--;
                m_messages.Insert(i, message);
                Monitor.PulseAll(m_lock);
                return true;
            }
        }

        internal void Remove(Handler handler, Action callback)
        {
            lock (m_lock)
            {
                m_messages.RemoveAll(m => m.Handler == handler && Equals(m.Callback, callback));
            }
        }

        void Loop()
        {
            t_myLooper = this;
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(this));
            while (true)
            {
                Message message;
                lock (m_lock)
                {
                    while (true)
                    {
                        if (m_quit)
                            return;
                        long now = UptimeMillis;
                        if (m_messages.Count > 0 && m_messages[0].When <= now)
                        {
                            message = m_messages[0];
                            m_messages.RemoveAt(0);
                            m_running = true;
                            break;
                        }
                        Monitor.PulseAll(m_lock);
                        if (m_messages.Count > 0)
                            Monitor.Wait(m_lock, (int)Math.Min(int.MaxValue, m_messages[0].When - now));
                        else
                            Monitor.Wait(m_lock);
                    }
                }
                try
                {
                    message.Callback();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("E/AndroidRuntime: FATAL EXCEPTION: " + m_thread.Name);
                    Console.Error.WriteLine("E/AndroidRuntime: " + e);
                    lock (m_lock)
                    {
                        m_uncaught.Add(e);
                    }
                }
                finally
                {
                    lock (m_lock)
                    {
                        m_running = false;
                        Monitor.PulseAll(m_lock);
                    }
                }
            }
        }
    }
}
