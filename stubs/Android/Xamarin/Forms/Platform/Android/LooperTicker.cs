// Stands in for the animation Ticker of Xamarin.Forms.Platform.Android: while an animation runs it
// signals Xamarin.Forms once a frame (60 a second) on the main Looper.
using System;
using System.Diagnostics;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Drives animations from frames posted to the main looper.
    /// </summary>
    internal sealed class LooperTicker : Ticker
    {
        const long FrameMillis = 16;

        readonly Handler m_handler;
        readonly Stopwatch m_clock = new Stopwatch();
        readonly Action m_frame;

        public LooperTicker(Looper looper)
        {
            m_handler = new Handler(looper);
            m_frame = Frame;
        }

        protected override void EnableTimer()
        {
            m_clock.Restart();
            m_handler.PostDelayed(m_frame, FrameMillis);
        }

        protected override void DisableTimer()
        {
            m_handler.RemoveCallbacks(m_frame);
        }

        /// <summary>
        /// Posts the next frame, then signals the time since the last one (the signal may disable
        /// the timer, which takes the next frame back).
        /// </summary>
        void Frame()
        {
            long step = m_clock.ElapsedMilliseconds;
            m_clock.Restart();
            m_handler.PostDelayed(m_frame, FrameMillis);
            SendSignals((int)step);
        }
    }
}
