// Stands in for Acr.UserDialogs.UserDialogsImpl, the Android dialogs: here each one is printed and
// answered from the answers queued with UserDialogs.Answer.
using System;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    /// <summary>
    /// Prints each dialog to the console and waits for answers queued through UserDialogs.Answer,
    /// where the library's Android version shows native dialogs that a user taps.
    /// </summary>
    public class UserDialogsImpl : IUserDialogs
    {
        public void ShowLoading(string title = null)
        {
            UserDialogs.IsLoading = true;
            Console.WriteLine("[Dialog] Loading: " + (title ?? "Loading"));
        }

        public void HideLoading()
        {
            if (!UserDialogs.IsLoading)
                return;
            UserDialogs.IsLoading = false;
            Console.WriteLine("[Dialog] Loading done");
        }

        public async Task AlertAsync(string message, string title = null, string okText = null)
        {
            UserDialogs.Record("Alert", title, message + " [" + (okText ?? "Ok") + "]");
            await UserDialogs.NextAnswer();
        }

        public async Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
        {
            okText = okText ?? "Ok";
            UserDialogs.Record("Confirm", title, message + " [" + okText + "/" + (cancelText ?? "Cancel") + "]");
            var answer = (await UserDialogs.NextAnswer()).Trim();
            return answer.Equals(okText, StringComparison.OrdinalIgnoreCase)
                || Array.Exists(new[] { "yes", "y", "ok", "true" }, a => a.Equals(answer, StringComparison.OrdinalIgnoreCase));
        }
    }
}
