// Stands in for Android.OS.PowerManager and its WakeLock (Xamarin.Android, Mono.Android.dll): the
// system service that keeps the CPU (or screen) on while an app holds a wake lock.
using System;
using System.Collections.Generic;
using Android.Util;

namespace Android.OS
{
    [Flags]
    public enum WakeLockFlags
    {
        Partial = 1,
    }

    /// <summary>
    /// Hands out wake locks and knows which are held.
    /// </summary>
    public sealed class PowerManager
    {
        readonly List<WakeLock> m_held = new List<WakeLock>();

        internal PowerManager()
        {
        }

        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag)
        {
            return new WakeLock(this, levelAndFlags, tag);
        }

        /// <summary>
        /// The wake locks held now.
        /// </summary>
        public IReadOnlyList<WakeLock> HeldWakeLocks
        {
            get
            {
                lock (m_held)
                {
                    return m_held.ToArray();
                }
            }
        }

        /// <summary>
        /// A reference-counted wake lock: held from the first Acquire until as many Releases.
        /// </summary>
        public sealed class WakeLock
        {
            readonly PowerManager m_owner;
            int m_count;

            internal WakeLock(PowerManager owner, WakeLockFlags flags, string tag)
            {
                m_owner = owner;
                Flags = flags;
                Tag = tag;
            }

            public WakeLockFlags Flags { get; }

            public string Tag { get; }

            public bool IsHeld
            {
                get
                {
                    lock (m_owner.m_held)
                    {
                        return m_count > 0;
                    }
                }
            }

            public void Acquire()
            {
                lock (m_owner.m_held)
                {
                    if (m_count++ == 0)
                    {
                        m_owner.m_held.Add(this);
                        Log.Debug("PowerManager", $"acquire lock={Tag} flags={Flags}");
                    }
                }
            }

            public void Release()
            {
                lock (m_owner.m_held)
                {
                    if (m_count == 0)
                        throw new InvalidOperationException("WakeLock under-locked " + Tag);
                    if (--m_count == 0)
                    {
                        m_owner.m_held.Remove(this);
                        Log.Debug("PowerManager", $"release lock={Tag}");
                    }
                }
            }
        }
    }
}
