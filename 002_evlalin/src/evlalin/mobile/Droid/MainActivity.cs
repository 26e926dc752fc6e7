/*
 * Launcher activity that hosts the Xamarin.Forms application. OnCreate sets the tab and toolbar
 * layouts, replaces the splash theme with the main theme, initializes Essentials, Forms, ZXing,
 * Material and UserDialogs, and then loads App. Permission results are passed on to Essentials and
 * ZXing.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ZXing.Net.Mobile.Android;
using Xamarin.Essentials;

namespace evlalin.mobile.Droid
{
    [Activity(Label = "LANSARA Mobile", Icon = "@mipmap/icon", Theme = "@style/splashscreen",
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
        MainLauncher = true)]

    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;
            // The activity is declared with the splash theme for launch; switching before
            // base.OnCreate makes the main theme apply to the Forms content.
            SetTheme(Resource.Style.MainTheme);
            base.OnCreate(savedInstanceState);
            // Registers this activity with Essentials, which is how Platform.CurrentActivity in
            // LocationReporter gets an activity to start the service from.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            ZXing.Net.Mobile.Forms.Android.Platform.Init();
            Xamarin.Forms.FormsMaterial.Init(this, savedInstanceState);
            Acr.UserDialogs.UserDialogs.Init(this);
            // The application loads after all the Init calls, so those libraries are set up before
            // any page is built.
            LoadApplication(new App());
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Both Essentials and ZXing are given every result because either one may have made
            // the request; Essentials needs it to finish its pending permission requests.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            ZXing.Net.Mobile.Android.PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
