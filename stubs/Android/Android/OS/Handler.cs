// Stands in for Android.OS.Handler (Xamarin.Android, Mono.Android.dll): posts callbacks, now or
// after a delay, to the message queue of a Looper.
using System;

namespace Android.OS
{
    /// <summary>
    /// Posts callbacks to one looper's queue and takes back those not yet run.
    /// </summary>
    public class Handler
    {
        readonly Looper m_looper;

        /// <summary>
        /// A handler for the calling thread's looper; a thread without one can't have a handler.
        /// </summary>
        public Handler()
            : this(Looper.MyLooper() ?? throw new InvalidOperationException("Can't create handler inside thread that has not called Looper.prepare()"))
        {
        }

        public Handler(Looper looper)
        {
            m_looper = looper ?? throw new ArgumentNullException(nameof(looper));
        }

        public Looper Looper
        {
            get { return m_looper; }
        }

        /// <summary>
        /// Queues the action to run on the looper's thread; false when the looper has quit.
        /// </summary>
        public bool Post(Action action)
        {
            return m_looper.Enqueue(this, action, 0);
        }

        /// <summary>
        /// Queues the action to run on the looper's thread once delayMillis have passed.
        /// </summary>
        public bool PostDelayed(Action action, long delayMillis)
        {
            return m_looper.Enqueue(this, action, delayMillis);
        }

        /// <summary>
        /// Drops every queued run of the action that this handler posted.
        /// </summary>
        public void RemoveCallbacks(Action action)
        {
            m_looper.Remove(this, action);
        }
    }
}
