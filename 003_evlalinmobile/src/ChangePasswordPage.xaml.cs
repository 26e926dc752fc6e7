/*
 * Lets the user change their password. The OK handler trims the three entry fields, validates them
 * in order, checks the new password's strength, and then calls ChangePassword on App.Access inside
 * an InProgress scope. Every validation or service failure ends in the same catch, which shows it
 * with App.ShowMessage. Cancel navigates back one level, and a switch shows or masks all three
 * entries together.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public partial class ChangePasswordPage : ContentPage
    {
		public ChangePasswordPage()
		{
			InitializeComponent();
		}

        void OnAppearing(object sender, EventArgs e)
        {
        }
        async void OnCancel(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("..");
        }
		async void OnOK(object sender, EventArgs e)
		{
            try
            {
                string current = c_currentPassword.Text.Trim();
                string pwd = c_newPassword.Text.Trim();
                string pwd_confirm = c_confirmPassword.Text.Trim();
                if( string.IsNullOrEmpty( current) ) throw new AppException("Enter current password");
                if (string.IsNullOrEmpty(pwd)) throw new AppException("Enter new password");
				// The comparison runs on trimmed values, so "Abc12!" and "Abc12! " count as the
				// same.
				if (pwd_confirm != pwd) throw new AppException("Confirm password is not the same as new password");
                // Example: "abc12!" fails because it has no uppercase letter, "Abc123" fails
                // because it has no character other than letters and digits, and "Abc12!" passes.
                if( !IsStrongPassword( pwd)) throw new AppException("New password has to be at lease 6 characters, with lower, upper and special characters");
                using (new InProgress(this))
                {
                    // If App.Access is not an HttpAccess, the cast throws and the catch below
                    // reports it.
                    await ((HttpAccess)App.Access).ChangePassword(current, pwd);
                }
                await App.ShowMessage("Password Changed. Please logout and login again", Title);
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
			await Task.CompletedTask;
        }
        bool IsStrongPassword(string passwd)
        {
            if (string.IsNullOrEmpty(passwd)) return false;
            if( passwd.Length < 6 ) return false;
            if( !passwd.Any(c=> char.IsLetter(c)) ) return false;
            if (!passwd.Any(c => char.IsDigit(c))) return false;
            if (!passwd.Any(c => char.IsUpper(c))) return false;
            if (!passwd.Any(c => char.IsLower(c))) return false;
            // The special-character rule: at least one character must be neither a letter nor a
            // digit, such as '!' or '-'.
            if (passwd.All(c => char.IsLetter(c) || char.IsDigit(c))) return false;
            return true;
        }
        void OnToggleShowPassword(object sender, ToggledEventArgs e)
        {
            bool showPassword = c_showPassword.IsToggled;
            c_currentPassword.IsPassword = !showPassword;
            c_newPassword.IsPassword = !showPassword;
            c_confirmPassword.IsPassword = !showPassword;
        }
    }
}
