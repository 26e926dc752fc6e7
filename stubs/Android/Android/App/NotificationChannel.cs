// Stands in for Android.App.NotificationChannel (Xamarin.Android, Mono.Android.dll): a category of
// an app's notifications, with its user-visible name and importance.
namespace Android.App
{
    public enum NotificationImportance
    {
        None = 0,
        Min = 1,
        Low = 2,
        Default = 3,
        High = 4,
    }

    /// <summary>
    /// A category of notifications.
    /// </summary>
    public sealed class NotificationChannel
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }

        public string Name { get; }

        public NotificationImportance Importance { get; }

        /// <summary>
        /// Whether the app icon shows a badge for this channel's notifications.
        /// </summary>
        public bool CanShowBadge { get; private set; } = true;

        public void SetShowBadge(bool showBadge)
        {
            CanShowBadge = showBadge;
        }
    }
}
