// Stands in for Android.App.Activity (Xamarin.Android, Mono.Android.dll): a screen of the app and
// its lifecycle (create, start, resume, then pause, stop, destroy when it finishes), each step run
// on the main thread as the system would.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    /// <summary>
    /// A screen of the app.
    /// </summary>
    public class Activity : Context
    {
        bool m_resumed;
        bool m_destroyed;

        /// <summary>
        /// The intent that started this activity.
        /// </summary>
        public Intent Intent { get; set; }

        /// <summary>
        /// The theme resource id set by SetTheme.
        /// </summary>
        public int ThemeResId { get; private set; }

        /// <summary>
        /// True once Finish was called.
        /// </summary>
        public bool IsFinishing { get; private set; }

        public bool IsDestroyed
        {
            get { return m_destroyed; }
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        public virtual void SetTheme(int resid)
        {
            ThemeResId = resid;
        }

        /// <summary>
        /// The Back key: by default the activity finishes.
        /// </summary>
        public virtual void OnBackPressed()
        {
            Finish();
        }

        /// <summary>
        /// Ends the activity: it is paused, stopped and destroyed on the main thread after the
        /// current message.
        /// </summary>
        public virtual void Finish()
        {
            if (IsFinishing)
                return;
            IsFinishing = true;
            new Handler(Looper.MainLooper).Post(() =>
            {
                if (m_resumed)
                {
                    m_resumed = false;
                    OnPause();
                    OnStop();
                }
                m_destroyed = true;
                OnDestroy();
            });
        }

        /// <summary>
        /// What the system does to bring a new activity on screen: create, start, resume.
        /// </summary>
        internal void Launch(Intent intent, Bundle savedInstanceState)
        {
            Intent = intent;
            OnCreate(savedInstanceState);
            OnStart();
            OnResume();
            m_resumed = true;
        }
    }
}
