// Stands in for Xamarin.CommunityToolkit.UI.Views.Options.ToastOptions and MessageOptions: what a
// toast shows and for how long.
using System;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views.Options
{
    public class ToastOptions
    {
        public MessageOptions MessageOptions { get; set; } = new MessageOptions();

        public Color BackgroundColor { get; set; } = Color.Default;

        public TimeSpan Duration { get; set; } = TimeSpan.FromMilliseconds(3000);
    }

    public class MessageOptions
    {
        public string Message { get; set; }

        public Color Foreground { get; set; } = Color.Default;
    }
}
