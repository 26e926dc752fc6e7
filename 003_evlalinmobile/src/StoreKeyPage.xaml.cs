/*
 * Closes an open key audit by recording where the key was put. The picker offers the KeyStorage
 * names. OK requires a choice, stamps the end time, updates Audit, raises StoreConfirmed and pops
 * the page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StoreKeyPage : ContentPage
    {
        /// <summary>
        /// The open key audit record; storing the key closes it.
        /// </summary>
        public eKeyAudit Audit { get; set; }
        public event EventHandler StoreConfirmed;

        public StoreKeyPage()
        {
            InitializeComponent();

            // The picker holds the enum names as strings, which is why OnOK casts the selection to
            // string for Audit.Storage.
            c_storage.ItemsSource = Enum.GetNames(typeof(KeyStorage));
        }

        async void OnCancel(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        async void OnOK(object sender, EventArgs e)
        {
            try
            {
                if (c_storage.SelectedItem == null)
                {
                    throw new AppException("Select where the key is stored");
                }

                using (new InProgress(this))
                {
                    // The end time is kept both in UTC and in the device's local time.
                    Audit.EndTime = DateTime.UtcNow;
                    Audit.EndTimeLocal = DateTime.Now;
                    Audit.Storage = (string)c_storage.SelectedItem;
                    await App.Access.Update(Audit);
                }

                StoreConfirmed?.Invoke(this, null);

                await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }
    }
}
