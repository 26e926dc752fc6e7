// Stands in for Android.App.Notification and its Builder, BigTextStyle and Action (Xamarin.Android,
// Mono.Android.dll): what a notification shows (title, text, icon, the intent its tap sends) and
// the builders that put it together.
using Android.Content;

namespace Android.App
{
    /// <summary>
    /// A notification as NotificationManager shows it.
    /// </summary>
    public sealed class Notification
    {
        Notification()
        {
        }

        public string ChannelId { get; private set; }

        public string ContentTitle { get; private set; }

        public string ContentText { get; private set; }

        public int SmallIcon { get; private set; }

        /// <summary>
        /// What a tap on the notification sends.
        /// </summary>
        public PendingIntent ContentIntent { get; private set; }

        /// <summary>
        /// An ongoing notification can't be swiped away.
        /// </summary>
        public bool Ongoing { get; private set; }

        public override string ToString()
        {
            return $"{ContentTitle}: {ContentText}";
        }

        /// <summary>
        /// How the notification's text is laid out.
        /// </summary>
        public abstract class Style
        {
            internal abstract string Text { get; }
        }

        /// <summary>
        /// A style showing a longer text in full.
        /// </summary>
        public class BigTextStyle : Style
        {
            string m_bigText;

            internal override string Text
            {
                get { return m_bigText; }
            }

            public BigTextStyle BigText(string cs)
            {
                m_bigText = cs;
                return this;
            }
        }

        /// <summary>
        /// A button under the notification: icon, title and the intent it sends.
        /// </summary>
        public sealed class Action
        {
            Action(int icon, string title, PendingIntent intent)
            {
                Icon = icon;
                Title = title;
                ActionIntent = intent;
            }

            public int Icon { get; }

            public string Title { get; }

            public PendingIntent ActionIntent { get; }

            public sealed class Builder
            {
                readonly int m_icon;
                readonly string m_title;
                readonly PendingIntent m_intent;

                public Builder(int icon, string title, PendingIntent intent)
                {
                    m_icon = icon;
                    m_title = title;
                    m_intent = intent;
                }

                public Action Build()
                {
                    return new Action(m_icon, m_title, m_intent);
                }
            }
        }

        /// <summary>
        /// Puts a notification together for a channel.
        /// </summary>
        public class Builder
        {
            readonly Notification m_notification = new Notification();

            public Builder(Context context, string channelId)
            {
                m_notification.ChannelId = channelId;
            }

            public Builder SetContentTitle(string title)
            {
                m_notification.ContentTitle = title;
                return this;
            }

            /// <summary>
            /// The style's text becomes the notification's text.
            /// </summary>
            public Builder SetStyle(Style style)
            {
                m_notification.ContentText = style?.Text;
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                m_notification.SmallIcon = icon;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                m_notification.ContentIntent = intent;
                return this;
            }

            public Builder SetOngoing(bool ongoing)
            {
                m_notification.Ongoing = ongoing;
                return this;
            }

            /// <summary>
            /// A notification with what was set so far; the builder can go on to make another.
            /// </summary>
            public Notification Build()
            {
                return (Notification)m_notification.MemberwiseClone();
            }
        }
    }
}
