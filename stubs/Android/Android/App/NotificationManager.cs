// Stands in for Android.App.NotificationManager (Xamarin.Android, Mono.Android.dll): the system
// service that shows an app's notifications. Here the status bar is the console: each notification
// posted or cancelled is printed, and what was posted is kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.App
{
    /// <summary>
    /// Shows, replaces and removes notifications by id.
    /// </summary>
    public sealed class NotificationManager
    {
        readonly object m_lock = new object();
        readonly Dictionary<string, NotificationChannel> m_channels = new Dictionary<string, NotificationChannel>();
        readonly SortedDictionary<int, Notification> m_active = new SortedDictionary<int, Notification>();
        readonly List<Notification> m_posted = new List<Notification>();

        internal NotificationManager()
        {
        }

        /// <summary>
        /// Creates the channel; one with an id that exists already is left as it is.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (m_lock)
            {
                if (!m_channels.ContainsKey(channel.Id))
                    m_channels.Add(channel.Id, channel);
            }
        }

        /// <summary>
        /// Shows the notification under id, in place of one shown under the same id. Its channel
        /// must have been created.
        /// </summary>
        public void Notify(int id, Notification notification)
        {
            lock (m_lock)
            {
                if (notification.ChannelId == null || !m_channels.ContainsKey(notification.ChannelId))
                {
                    Console.Error.WriteLine($"E/NotificationService: No Channel found for notification {id}, channelId={notification.ChannelId}");
                    return;
                }
                m_active[id] = notification;
                m_posted.Add(notification);
                Console.WriteLine($"[notification {id}] {notification}");
            }
        }

        /// <summary>
        /// Removes the notification shown under id, if any.
        /// </summary>
        public void Cancel(int id)
        {
            lock (m_lock)
            {
                if (m_active.Remove(id))
                    Console.WriteLine($"[notification {id}] removed");
            }
        }

        /// <summary>
        /// The notifications shown now, by id.
        /// </summary>
        public IReadOnlyDictionary<int, Notification> ActiveNotifications
        {
            get
            {
                lock (m_lock)
                {
                    return new Dictionary<int, Notification>(m_active);
                }
            }
        }

        /// <summary>
        /// Every notification posted since the process started, oldest first.
        /// </summary>
        public IReadOnlyList<Notification> PostedNotifications
        {
            get
            {
                lock (m_lock)
                {
                    return m_posted.ToList();
                }
            }
        }
    }
}
