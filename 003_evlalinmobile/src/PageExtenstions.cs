/*
 * Extension methods that wrap page work in shared UI feedback: a modal loading indicator with an
 * alert on failure, an in-page loading view, a yes/no confirmation, and short toast messages.
 */
using Acr.UserDialogs;
using evlalin.mobile.Controls;
using System;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public static class PageExtenstions
    {
        /// <summary>
        /// Shows the loading indicator while the action runs and calls HideLoading on both the
        /// success and the failure path. Any exception becomes an alert showing its message instead
        /// of propagating to the caller.
        /// </summary>
        public static async Task TryAsync(this Page page, Func<Task> action)
        {
            try
            {
                UserDialogs.Instance.ShowLoading();
                await action();
                UserDialogs.Instance.HideLoading();

            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                await UserDialogs.Instance.AlertAsync(ex.Message, "LANSARA Mobile");
            }

        }
        /// <summary>
        /// Swaps the page's content for a LoadingView during the action and restores the previous
        /// content only on success. On failure, the loading view stays in place and shows the
        /// error.
        /// </summary>
        public static async Task LoadAsync(this ContentPage page, Func<Task> action)
        {
            var loading = new LoadingView();
            try
            {
                var old = page.Content;
                page.Content = loading;
                await action();
                page.Content = old;
            }
            catch (Exception ex)
            {
                loading.SetError(ex);
            }
        }
        
        /// <summary>
        /// Runs the action only when the user picks Yes, and runs it through TryAsync so that a
        /// failure is shown as an alert.
        /// </summary>
        public static async Task ConfirmAsync(this ContentPage page, string message, Func<Task> action)
        {
            var isConfirmed = await UserDialogs.Instance.ConfirmAsync(message, "LANSARA Mobile", "Yes", "No");
            if (isConfirmed)
            {
                await page.TryAsync(action);
            }
        }
        public static async Task ShowToastSuccess(this ContentPage page, string msg)
        {
            await page.ShowToast(msg, Color.FromHex("#388E3C"), Color.FromHex("#FFFFFF"));
        }
        public static async Task ShowToastError(this ContentPage page, string msg)
        {
            await page.ShowToast(msg, Color.FromHex("#E64A19"), Color.FromHex("#FFFFFF"));
        }
        /// <summary>
        /// Every toast lasts three seconds; ShowToastSuccess and ShowToastError only supply fixed
        /// colours.
        /// </summary>
        public static async Task ShowToast(this ContentPage page, string msg, Color backgroud, Color textColor)
        {
            ToastOptions opts = new ToastOptions
            {
                Duration = TimeSpan.FromSeconds(3),
                BackgroundColor = backgroud,
                MessageOptions = new MessageOptions
                {
                    Foreground = textColor,
                    Message = msg
                }
            };
            await page.DisplayToastAsync(opts);
        }
        
    }
}
