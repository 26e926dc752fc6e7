/*
 * Tells the user a newer app version exists and, when asked, opens a platform-specific install
 * link through the system launcher.
 */
using System;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{  
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdatePage : ContentPage
    {
        /// <summary>
        /// Used in both the message text and the Android download path; a null value interpolates
        /// as empty.
        /// </summary>
        public string Version { get; set; }

        public UpdatePage()
        {
            InitializeComponent();            
        }

        async void OnDownload(object sender, EventArgs e)
        {
            Uri uri;
            // Only Android builds a versioned download link; every other platform gets one fixed
            // link that ignores Version.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                uri = new Uri($"https://downloads.example/api/download/app-mobile/{Version}");
            }
            else
            {
                uri = new Uri("https://install.example/ios");
            }

            await Launcher.OpenAsync(uri);
        }

        void OnAppearing(object sender, EventArgs e)
        {
            c_msg.Text = $"New Version {Version} Is Avaiable\nPlease download and install";
        }
    }
}
