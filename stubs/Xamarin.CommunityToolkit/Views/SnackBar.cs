// Stands in for Xamarin.CommunityToolkit.UI.Views.SnackBar, which puts a toast on the screen: here
// the toast is printed and recorded in Shown, and it stays up for its duration.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views.Options;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public static class SnackBar
    {
        /// <summary>
        /// The message of every toast shown, in order.
        /// </summary>
        public static List<string> Shown { get; } = new List<string>();

        /// <summary>
        /// Shows the toast and completes when it has gone, after its duration.
        /// </summary>
        internal static async Task Show(ToastOptions options)
        {
            var message = options.MessageOptions?.Message ?? string.Empty;
            lock (Shown)
            {
                Shown.Add(message);
            }
            Console.WriteLine("[Toast] " + message);
            await Task.Delay(options.Duration);
        }
    }
}
