/*
 * Keeps the sign-in email and password as bindable properties and persists them through
 * Xamarin.Essentials Preferences under the keys "Email" and "Password".
 */
using Xamarin.Essentials;

namespace evlalin.mobile
{
    public class AppSetting : BaseModel
    {
        private string m_email = "";
        public string Email
        {
            get => m_email;
            set
            {
                m_email = value;
                NotifyPropertyChanged("Email");
            }
        }

        private string m_password = "";
        public string Password
        {
            get => m_password;
            set
            {
                m_password = value;
                NotifyPropertyChanged("Password");
            }
        }

        /// <summary>
        /// Falls back to an empty string for a key never saved; assigning through the properties
        /// raises change notifications for bound views.
        /// </summary>
        public void Load()
        {
            Email = Preferences.Get("Email", "");
            Password = Preferences.Get("Password", "");
        }
        public void Save()
        {
            Preferences.Set("Email", Email);
            Preferences.Set("Password", Password);
        }
    }
}
